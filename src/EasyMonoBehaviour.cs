using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Position, scale, rotation and alpha of the object as plain floats, for tweens and simple
/// movement. Alpha acts on the object's own UI graphic.
/// </summary>
public class EasyMonoBehaviour : MonoBehaviour
{
	private float _alpha = 1f;

	public virtual float x
	{
		get { return transform.localPosition.x; }
		set { Vector3 position = transform.localPosition; position.x = value; transform.localPosition = position; }
	}

	public virtual float y
	{
		get { return transform.localPosition.y; }
		set { Vector3 position = transform.localPosition; position.y = value; transform.localPosition = position; }
	}

	public float z
	{
		get { return transform.localPosition.z; }
		set { Vector3 position = transform.localPosition; position.z = value; transform.localPosition = position; }
	}

	public float scaleX
	{
		get { return transform.localScale.x; }
		set { Vector3 scale = transform.localScale; scale.x = value; transform.localScale = scale; }
	}

	public float scaleY
	{
		get { return transform.localScale.y; }
		set { Vector3 scale = transform.localScale; scale.y = value; transform.localScale = scale; }
	}

	/// <summary>
	/// Sets x and y scale together; reads the x scale.
	/// </summary>
	public virtual float scaleXY
	{
		get { return transform.localScale.x; }
		set { Vector3 scale = transform.localScale; scale.x = value; scale.y = value; transform.localScale = scale; }
	}

	/// <summary>
	/// Rotation about z.
	/// </summary>
	public virtual float rotationDegrees
	{
		get { return transform.localEulerAngles.z; }
		set { Vector3 angles = transform.localEulerAngles; angles.z = value; transform.localEulerAngles = angles; }
	}

	public virtual float rotationRadians
	{
		get { return rotationDegrees * Mathf.Deg2Rad; }
		set { rotationDegrees = value * Mathf.Rad2Deg; }
	}

	public float alpha
	{
		get { return _alpha; }
		set
		{
			_alpha = value;
			Graphic graphic = GetComponent<Graphic>();
			if (graphic != null)
			{
				Color colour = graphic.color;
				colour.a = value;
				graphic.color = colour;
			}
		}
	}
}
