using UnityEngine;

/// <summary>
/// Moves a value from a start value and velocity to a destination under a constant
/// acceleration towards it, landing exactly on the destination.
/// </summary>
public class AcceleratorClass
{
	private readonly float _timeScale;
	private float _start;
	private float _startVelocity;
	private float _acceleration;
	private float _elapsed;

	public float LastValue { get; private set; }
	public float Destination { get; private set; }
	public float TimeFromSetupToDestination { get; private set; }

	/// <summary>
	/// inTimeScale: game seconds per real second of the motion.
	/// </summary>
	public AcceleratorClass(float inTimeScale)
	{
		_timeScale = inTimeScale;
	}

	/// <summary>
	/// inAcceleration is a magnitude; it always points towards the destination.
	/// </summary>
	public void Setup(float inDestination, float inStartValue, float inStartVelocity, float inAcceleration)
	{
		Destination = inDestination;
		LastValue = inStartValue;
		_start = inStartValue;
		_elapsed = 0;

		float distance = inDestination - inStartValue;
		float direction = distance < 0 ? -1 : 1;
		_startVelocity = inStartVelocity;
		_acceleration = Mathf.Abs(inAcceleration) * direction;

		// Solve distance = v t + a t^2 / 2 along the direction of travel.
		float d = Mathf.Abs(distance);
		float v = inStartVelocity * direction;
		float a = Mathf.Abs(inAcceleration);
		TimeFromSetupToDestination = d == 0 || a == 0 ? 0 : (-v + Mathf.Sqrt(v * v + 2 * a * d)) / a;
	}

	public float FrameUpdate()
	{
		_elapsed += Time.deltaTime * _timeScale;
		if (_elapsed >= TimeFromSetupToDestination)
		{
			LastValue = Destination;
		}
		else
		{
			LastValue = _start + _startVelocity * _elapsed + 0.5f * _acceleration * _elapsed * _elapsed;
		}
		return LastValue;
	}
}
