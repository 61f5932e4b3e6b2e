using System;
using System.Collections;
using System.Collections.Generic;
using lib.locale;
using lib.utils;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Keeps the stack of screens: Push shows a screen over the current one, Back returns to the one
/// below. The screen leaving is hidden when the transition completes.
/// </summary>
public class ScreenNavigator : MonoBehaviour
{
	public enum Direction
	{
		FORWARD,
		BACKWARD
	}

	/// <summary>Called each frame of a transition with its progress, 0 to 1.</summary>
	public delegate void OnTransitionUpdate(float inProgress);
	public delegate void OnTransitionComplete(Direction inDirection, ScreenPanelBaseClass.Mode inMode);

	private const float TRANSITION_SECONDS = 0.25f;

	private readonly List<ScreenPanelBaseClass> _screens = new List<ScreenPanelBaseClass>();
	private List<ScreenPanelBaseClass> _stack = new List<ScreenPanelBaseClass>();

	private Coroutine _transition;
	private Action _finishTransition;

	/// <summary>Registers a screen (hidden until pushed).</summary>
	public void AddScreen(ScreenPanelBaseClass inScreen)
	{
		_screens.Add(inScreen);
		inScreen.gameObject.SetActive(false);
	}

	public T GetScreen<T>() where T : ScreenPanelBaseClass
	{
		return (T)GetScreen(typeof(T));
	}

	public bool IsInStack(ScreenPanelBaseClass inScreen)
	{
		return _stack.Contains(inScreen);
	}

	public void Push(Type inScreenType)
	{
		ScreenPanelBaseClass screen = GetScreen(inScreenType);
		ScreenPanelBaseClass current = _stack.Count > 0 ? _stack[_stack.Count - 1] : null;

		if (screen == current)
		{
			return;
		}

		_stack.Add(screen);
		StartScreenTransition(current, screen, Direction.FORWARD);
	}

	/// <summary>Leaves the top screen for the one below it; the last screen stays.</summary>
	public void Back()
	{
		if (_stack.Count < 2)
		{
			return;
		}

		ScreenPanelBaseClass current = _stack[_stack.Count - 1];
		_stack.RemoveAt(_stack.Count - 1);
		StartScreenTransition(current, _stack[_stack.Count - 1], Direction.BACKWARD);
	}

	/// <summary>Replaces the stack without any transition; the shown screen should be the last one.</summary>
	public void RewriteStack(Type[] inScreenTypes)
	{
		_stack = new List<ScreenPanelBaseClass>();
		foreach (Type screenType in inScreenTypes)
		{
			_stack.Add(GetScreen(screenType));
		}
	}

	public void ShowNoInternetReachabilityAlert(BasicCallback inCallback)
	{
		AlertManager.ShowAlertOk(Loc.T("No internet connection. Please check your connection and try again.", "IDS_NO_INTERNET_CONNECTION"), null, AlertClass.Type.ALERT_ERROR,
			inCallback == null ? null : new UnityAction(inCallback));
	}

	private ScreenPanelBaseClass GetScreen(Type inScreenType)
	{
		return _screens.Find(inScreenType.IsInstanceOfType);
	}

	private void StartScreenTransition(ScreenPanelBaseClass inOut, ScreenPanelBaseClass inIn, Direction inDirection)
	{
		// A transition still running is finished at once.
		if (_transition != null)
		{
			StopCoroutine(_transition);
			_transition = null;
			_finishTransition();
		}

		OnTransitionUpdate outUpdate = null;
		OnTransitionComplete outComplete = null;
		OnTransitionUpdate inUpdate = null;
		OnTransitionComplete inComplete = null;

		// Only the screen that moves has a transition: a pushed screen comes in over the current one,
		// and going back takes the top screen off the one below, which is shown as it was left.
		if (inDirection == Direction.BACKWARD)
		{
			inOut.StartTransition(inDirection, ScreenPanelBaseClass.Mode.Remove, ref outUpdate, ref outComplete);
		}
		else
		{
			inIn.StartTransition(inDirection, ScreenPanelBaseClass.Mode.Add, ref inUpdate, ref inComplete);
		}
		inIn.SetActive(true, ScreenPanelBaseClass.Mode.Add);

		_finishTransition = () =>
		{
			if (inOut != null)
			{
				if (outComplete != null)
				{
					outComplete(inDirection, ScreenPanelBaseClass.Mode.Remove);
				}
				inOut.SetActive(false, ScreenPanelBaseClass.Mode.Remove);
			}
			if (inComplete != null)
			{
				inComplete(inDirection, ScreenPanelBaseClass.Mode.Add);
			}
		};
		_transition = StartCoroutine(RunTransition(outUpdate, inUpdate));
	}

	private IEnumerator RunTransition(OnTransitionUpdate inOutUpdate, OnTransitionUpdate inInUpdate)
	{
		float elapsed = 0f;
		while (elapsed < TRANSITION_SECONDS)
		{
			yield return null;
			elapsed += Time.deltaTime;

			float progress = Math.Min(1f, elapsed / TRANSITION_SECONDS);
			if (inOutUpdate != null)
			{
				inOutUpdate(progress);
			}
			if (inInUpdate != null)
			{
				inInUpdate(progress);
			}
		}

		_transition = null;
		_finishTransition();
	}
}
