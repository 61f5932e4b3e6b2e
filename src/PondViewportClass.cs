/*
 * Tracks the rectangle of pond space visible around a centre that eases toward a target each
 * frame, and maps a zoom factor onto the main camera's orthographic size. FrameUpdate must run
 * before IsInsideWater reflects a new centre.
 */
using lib.utils;
using UnityEngine;

public class PondViewportClass
{
	public float _minX {get; private set;}
	public float _maxX {get; private set;}
	public float _minY {get; private set;}
	public float _maxY {get; private set;}

	public const float MAX_ZOOM = 1.5f;
	private static float _baseCameraSize = 0;

	private int   _sizeX;
	private int   _sizeY;
	private int   _halfPondWidth;
	private int   _halfPondHeight;
	
	private Vec2  _p    = new Vec2(0,0);
	private float _zoom = 1.0f;

	public PondViewportClass(PondClass inPond, int inSizeX, int inSizeY)
	{
		// Static and captured on the first construction only, so later viewports scale from that
		// first camera size.
		if (_baseCameraSize == 0)
		{
			_baseCameraSize = Camera.main.orthographicSize;
		}

		ScreenResized(inSizeX, inSizeY);

		_p.x = 0;
		_p.y = 0;
	}
	
	public void ScreenResized(int inSizeX, int inSizeY)
	{
		_sizeX          = inSizeX;
		_sizeY          = inSizeY;
		// Integer halves, so for example a width of 1025 gives 512.
		_halfPondWidth  = _sizeX / 2;
		_halfPondHeight = _sizeY / 2;
	}

	public void FrameUpdate(Vec2 inTarget, float inElapsedSeconds)
	{
		_p.InterpTo(inTarget, inElapsedSeconds, 1.9f);
		
		_minX = _p.x - _halfPondWidth;
		_maxX = _p.x + _halfPondWidth;
		
		_minY = _p.y - _halfPondHeight;
		_maxY = _p.y + _halfPondHeight;
	}
	
	public bool IsInsideWater(Vec2 inPos, float inWidth = 0, float inHeight = 0)
	{
		return IsInsideWaterWithOffset(inPos.x, inPos.y, inWidth, inHeight);
	}

	public bool IsInsideWaterWithOffset(float inX, float inY, float inWidth, float inHeight)
	{
		float halfWidth  = 0.5f * inWidth;
		float halfHeight = 0.5f * inHeight;
		// The overlap test is strict, so an object whose edge only touches the view counts as
		// outside; for example, with _minX 0, x -5 and width 10 the right edge is 0, and 0 < 0 is
		// false.
		return (_minX < inX + halfWidth  &&
				inX - halfWidth  < _maxX &&
			    _minY < inY + halfHeight &&
				inY - halfHeight < _maxY);
	}
	
	public Vec2 Center
	{
		get
		{
			return _p;
		}
	}

	public float Zoom
	{
		get
		{
			return (_zoom);
		}
		set
		{
			// Only the upper bound is clamped; for example, 2 becomes 1.5.
			if (value > MAX_ZOOM)
			{
				value = MAX_ZOOM;
			}

			_zoom = value;
			// Camera size is inversely proportional to zoom; for example, a base size of 5 at zoom
			// 1.5 gives about 3.33, which shows less of the pond.
			Camera.main.orthographicSize = _baseCameraSize * (1.0f / _zoom);
		}
	}

	public void RunTimeReset()
	{
		_p.x = 0;
		_p.y = 0;
	}
}
