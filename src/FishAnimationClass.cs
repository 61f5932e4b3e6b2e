using UnityEngine;

/// <summary>
/// A koi's swimming animation, which can be moved into another pond's fish holder.
/// </summary>
public class FishAnimationClass : MonoBehaviour
{
	public void SetNewParent( Transform inParent )
	{
		transform.SetParent( inParent );
	}
}
