using System;

/// <summary>
/// A koi swimming in the zen pond: it glides on a gentle curve and turns back towards the middle
/// near the pond's edge. The pond moves it each frame.
/// </summary>
public class ZenPondFishClass : EasyMonoBehaviour
{
	private const float SPEED = 60f;             // units per second
	private const float TURN_RATE = 0.4f;        // radians per second
	private const float EDGE_SHARE = 0.8f;       // share of the pond radius it keeps within

	private float _heading;

	/// <summary>
	/// Starts the fish at (inX, inY) heading inHeadingDegrees, and shows it (nothing is drawn, so
	/// its colours from inGenetics are not used).
	/// </summary>
	public void Initialise( GeneticsClass inGenetics, float inX, float inY, float inHeadingDegrees )
	{
		gameObject.SetActive( true );
		x = inX;
		y = inY;
		_heading = inHeadingDegrees * (float)Math.PI / 180f;
		rotationRadians = _heading;
	}

	public void RemoteFrameUpdate( float inElapsedSeconds, int inTicks )
	{
		float limit = ZenPondClass.CurrentWorldRadius * EDGE_SHARE;
		if( x * x + y * y > limit * limit )
			_heading = (float)Math.Atan2( -y, -x );
		else
			_heading += TURN_RATE * inElapsedSeconds;

		x += (float)Math.Cos( _heading ) * SPEED * inElapsedSeconds;
		y += (float)Math.Sin( _heading ) * SPEED * inElapsedSeconds;
		rotationRadians = _heading;
	}

	public void SetInvisible()
	{
		gameObject.SetActive( false );
	}

	public void DestroySelf()
	{
		Destroy( gameObject );
	}
}
