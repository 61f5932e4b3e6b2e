using static lib.utils.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>
/// Horizontal carousel that snaps the content to evenly spaced pages, driven by FrameUpdate each
/// frame rather than by Unity's own Update.
/// </summary>
public class SnapScrollViewClass : EasyMonoBehaviour, IBeginDragHandler, IEndDragHandler
{
	[SerializeField]
	protected RectTransform ScrollRectObj;
	[SerializeField]
	protected RectTransform ScreenRefObj;

	private Tween _tween;

	// Debug only statistics
	public float contentOverflow;
	public float contentHeight;
	public float viewHeight;

	const float FORCE_SCALE = 2.22005f * 1000;
	const float ACCELERATION = 1000.0f;

	private float scrollPosition = 0.0f;

	private ScrollRect _scrollrect;
	private float _scrollWidth;
	private int _scrollCount;

	private EasyMonoBehaviour _easyScrollRect;
	private bool _dragging;

	private AcceleratorClass _cachedAccelerator;
	private AcceleratorClass _activeAccelerator;

	public float inertiaDuration = 0.95f;

	private float elasticSpringBackTime = 0.5f;

	// Use this for initialization
	void Awake()
	{
		_scrollrect = GetComponent<ScrollRect>();
		// Wraps the ScrollRect content so its x can be set directly and tweened; assumes a
		// ScrollRect sits on the same GameObject.
		_easyScrollRect = _scrollrect.content.gameObject.AddComponent<EasyMonoBehaviour>();

		_cachedAccelerator = new AcceleratorClass(1.0f);
	}

	public void OnEndDrag(PointerEventData inEvent)
	{
		_dragging = false;
	}

	public void OnBeginDrag(PointerEventData inEvent)
	{
		_dragging = true;
	}

	public void SnapToX(float inPositionX)
	{
		_easyScrollRect.x = -inPositionX;
	}

	public void RunTimeReset()
	{
		_scrollrect.StopMovement();
		if (_tween != null)
		{
			_tween.Deactivate();
			_tween = null;
		}

		if (_activeAccelerator != null)
		{
			_activeAccelerator = null;
		}

		_easyScrollRect.x = 0.0f;
	}

	public float ScrollWidth
	{
		set { _scrollWidth = value; }
	}

	public int ScrollCount
	{
		set { _scrollCount = value; }
	}

	public void AccelerateToIndex(int inIndex)
	{
		// Page i of N sits at -(i/(N-1))*width; with 5 pages over 800 wide, page 2 is at -400.
		// A single page sits at 0.
		float deceleratingToX = _scrollCount > 1 ? -((float)inIndex / (float)(_scrollCount - 1)) * _scrollWidth : 0;
		_activeAccelerator = _cachedAccelerator;
		_activeAccelerator.Setup(deceleratingToX, _easyScrollRect.x, _scrollrect.velocity.x, 4000.0f);
        // Stops the ScrollRect's own inertia so it does not fight the accelerator for the content
        // position.
        _scrollrect.StopMovement();
	}

	/// <summary>
	/// Returns the page nearest the current position, clamped to 0..count-1, and reports through
	/// outTransitioning whether motion is still under way.
	/// </summary>
	public int FrameUpdate(out bool outTransitioning)
	{
		outTransitioning = false;
		bool isTransitioning = false;
		bool isTransitioningAuto = false;

		// Width is set from outside; until it is, the position maths would divide by zero, so page
		// 0 is reported.
		if (_scrollWidth == 0.0f) // Error protection
		{
			return 0;
		}
		float currentPosition = (-_easyScrollRect.x / _scrollWidth) * (_scrollCount - 1);
		if (currentPosition > _scrollCount - 1)
		{
			currentPosition = _scrollCount - 1;
		}
		if (currentPosition < 0)
		{
			currentPosition = 0;
		}

		int activeIndex = (int)Mathf.Round(currentPosition);
		// While the finger is down, any snap or spring-back is cancelled so the content follows
		// the drag.
		if (_dragging)
		{
			if (_tween != null)
			{
				_tween.Deactivate();
				_tween = null;
			}

			if (_activeAccelerator != null)
			{
				_activeAccelerator = null;
			}

			isTransitioningAuto = true;
		}
        else if (_activeAccelerator != null)
		{
			if (_tween != null)
			{
				_tween.Deactivate();
				_tween = null;
			}

			_easyScrollRect.x = _activeAccelerator.FrameUpdate();
			// Transition ends only once the accelerator lands exactly on its destination.
			isTransitioning = !(_activeAccelerator.LastValue == _activeAccelerator.Destination);
		}
		else if (_easyScrollRect.x > 0.0f)
		{
			if (_tween == null)
			{
				_scrollrect.StopMovement();
				_tween = new Tween(_easyScrollRect, elasticSpringBackTime
					, Transitions.EASE_OUT, true);
				_tween.moveX(0);
				_tween.Activate();
			}
		}
		else if (_easyScrollRect.x < -_scrollWidth)
		{
			if (_tween == null)
			{
				_scrollrect.StopMovement();
				_tween = new Tween(_easyScrollRect, elasticSpringBackTime
					, Transitions.EASE_OUT, true);
				_tween.moveX(-_scrollWidth);
				_tween.Activate();
			}
		}
		// if user has flicked the screen until its not moving very fast
		// and if it wasn't already in motion to perform an accelerated movement
		// select the nearest 'GRID' mark and move towards it, to ensure its exact.
		else if (Mathf.Abs(_scrollrect.velocity.x) < 200.0f
		 && _activeAccelerator == null)
		{
			float previousTargetX = 0.0f; // defaults to zero
			float distanceBetweenItems = 0.0f; // defaults to zero

			if (_scrollCount > 1) // a little error protection.
			{
				// previousTargetX is the nearest page, nextTargetX its neighbour in the flick
				// direction (the velocity is the content's: positive moves to a lower page index).
				previousTargetX = -((float)activeIndex / (float)(_scrollCount - 1)) * _scrollWidth;
				distanceBetweenItems = _scrollWidth / (_scrollCount - 1);
			}
			float nextTargetX = _scrollrect.velocity.x > 0.0f ? previousTargetX + distanceBetweenItems : previousTargetX - distanceBetweenItems;
			_activeAccelerator = _cachedAccelerator;
			_activeAccelerator.Setup(previousTargetX, _easyScrollRect.x, _scrollrect.velocity.x, ACCELERATION);
			float prevTime = _activeAccelerator.TimeFromSetupToDestination;

			if (nextTargetX <= 0.0f && nextTargetX >= -_scrollWidth)
			{
				// setup for next target.
				_activeAccelerator.Setup(nextTargetX, _easyScrollRect.x, _scrollrect.velocity.x, ACCELERATION);
				float nextTime = _activeAccelerator.TimeFromSetupToDestination;

				// if the next target takes longer to reach
				if (nextTime > prevTime)
				{
					// switch back to the previous target.
					_activeAccelerator.Setup(previousTargetX, _easyScrollRect.x, _scrollrect.velocity.x, ACCELERATION);
				}
			}

			isTransitioningAuto = false;
			_scrollrect.StopMovement();
		}
		else
		{
			isTransitioningAuto = true;
		}
		outTransitioning = isTransitioning || isTransitioningAuto;
		return activeIndex;
	}
}
