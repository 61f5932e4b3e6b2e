using UnityEngine;

/// <summary>
/// The pond's bubbles: the particle system follows the camera, and the bubbles drift against
/// the camera's movement so they seem to stay in the water.
/// </summary>
public class BubblesManagerClass
{
	private const float DRIFT_SHARE = 0.5f;   // share of the camera's move the bubbles lag behind

	private ParticleSystem _particles;
	private ParticleSystem.Particle[] _buffer = new ParticleSystem.Particle[0];

	private bool _moveWithCamera;

	/// <summary>
	/// With inMoveWithCamera the bubbles keep their place on screen instead of drifting.
	/// </summary>
	public void Initialise( ParticleSystem inParticles, bool inMoveWithCamera )
	{
		_particles = inParticles;
		_moveWithCamera = inMoveWithCamera;
	}

	public void FrameUpdate( float inCameraX, float inCameraY, float inVelocityX, float inVelocityY, float inOffsetX, float inOffsetY )
	{
		Vector3 position = _particles.transform.position;
		position.x = inCameraX + inOffsetX;
		position.y = inCameraY + inOffsetY;
		_particles.transform.position = position;

		if( _moveWithCamera )
			return;

		int count = _particles.main.maxParticles;
		if( _buffer.Length < count )
			_buffer = new ParticleSystem.Particle[count];

		int alive = _particles.GetParticles( _buffer );
		for( int i = 0; i < alive; i++ )
		{
			Vector3 particlePosition = _buffer[i].position;
			particlePosition.x -= inVelocityX * DRIFT_SHARE;
			particlePosition.y -= inVelocityY * DRIFT_SHARE;
			_buffer[i].position = particlePosition;
		}
		_particles.SetParticles( _buffer, alive );
	}
}
