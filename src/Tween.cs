using System;
using System.Collections;
using lib.utils;
using UnityEngine;

/// <summary>
/// Moves, scales or fades an EasyMonoBehaviour to the values asked for over its duration with an
/// easing, then raises OnComplete. Runs as a coroutine on the target, so it halts when the target
/// is disabled.
/// </summary>
public class Tween
{
	public EasyMonoBehaviour Target { get; private set; }
	public event EventHandler OnComplete;

	private float _duration;
	private Common.Transitions _transition;
	private readonly bool _unscaledTime;
	private float? _toX, _toY, _toScale, _toAlpha;
	private Coroutine _coroutine;

	/// <summary>
	/// inUnscaledTime: the tween runs on unscaled time.
	/// </summary>
	public Tween(EasyMonoBehaviour inTarget, float inDuration, Common.Transitions inTransition, bool inUnscaledTime = false)
	{
		_unscaledTime = inUnscaledTime;
		RunTimeReset(inTarget, inDuration, inTransition);
	}

	/// <summary>
	/// Stops the tween and sets it up again with no values to reach and no OnComplete handlers.
	/// </summary>
	public void RunTimeReset(EasyMonoBehaviour inTarget, float inDuration, Common.Transitions inTransition)
	{
		Deactivate();
		OnComplete = null;
		Target = inTarget;
		_duration = inDuration;
		_transition = inTransition;
		_toX = _toY = _toScale = _toAlpha = null;
	}

	public void moveX(float inX) { _toX = inX; }

	public void moveY(float inY) { _toY = inY; }

	public void scaleTo(float inScale) { _toScale = inScale; }

	public void fadeTo(float inAlpha) { _toAlpha = inAlpha; }

	/// <summary>
	/// Starts from the target's values at this moment.
	/// </summary>
	public void Activate()
	{
		Deactivate();
		_coroutine = Target.StartCoroutine(Run(Target.x, Target.y, Target.scaleXY, Target.alpha));
	}

	public void Deactivate()
	{
		if (_coroutine != null && Target != null)
		{
			Target.StopCoroutine(_coroutine);
		}
		_coroutine = null;
	}

	private IEnumerator Run(float inFromX, float inFromY, float inFromScale, float inFromAlpha)
	{
		float elapsed = 0;
		while (true)
		{
			yield return null;
			elapsed += _unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
			float t = _duration <= 0 ? 1 : Mathf.Clamp01(elapsed / _duration);
			float eased = _transition == Common.Transitions.EASE_OUT ? 1 - (1 - t) * (1 - t) : t;

			if (_toX.HasValue) Target.x = Mathf.Lerp(inFromX, _toX.Value, eased);
			if (_toY.HasValue) Target.y = Mathf.Lerp(inFromY, _toY.Value, eased);
			if (_toScale.HasValue) Target.scaleXY = Mathf.Lerp(inFromScale, _toScale.Value, eased);
			if (_toAlpha.HasValue) Target.alpha = Mathf.Lerp(inFromAlpha, _toAlpha.Value, eased);

			if (t >= 1)
			{
				break;
			}
		}

		_coroutine = null;
		if (OnComplete != null)
		{
			OnComplete(this, EventArgs.Empty);
		}
	}
}
