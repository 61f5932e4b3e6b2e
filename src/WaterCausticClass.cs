using System;
using UnityEngine;

/// <summary>
/// A light pattern on the pond water that sways slowly around its resting place.
/// </summary>
public class WaterCausticClass : MonoBehaviour
{
	private const float SWAY_DISTANCE = 20f;   // world units
	private const float SWAY_SPEED = 0.3f;     // radians per second

	private float _time;

	public void FrameUpdate( float inElapsedSeconds, int inTicks )
	{
		_time += inElapsedSeconds;
		Vector3 position = transform.localPosition;
		position.x = (float)Math.Sin( _time * SWAY_SPEED ) * SWAY_DISTANCE;
		position.y = (float)Math.Cos( _time * SWAY_SPEED * 0.7f ) * SWAY_DISTANCE;
		transform.localPosition = position;
	}
}
