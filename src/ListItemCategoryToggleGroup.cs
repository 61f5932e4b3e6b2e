using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of category toggles, one per label, of which one is on. Choosing one runs the populate
/// callback's coroutine for its index.
/// </summary>
public class ListItemCategoryToggleGroup : MonoBehaviour
{
	private readonly List<Toggle> _toggles = new List<Toggle>();
	private Func<int, IEnumerator> _populateCallback;
	private int _currentIndex;
	private bool _settingToggles;
	private Coroutine _populateCoroutine;

	/// <summary>Makes a toggle (named Toggle0, Toggle1, ... with a Label text) per label; the first is on.</summary>
	public void Initialise(Func<int, IEnumerator> inPopulateCallback, string[] inLabels)
	{
		_populateCallback = inPopulateCallback;

		for (int index = 0; index < inLabels.Length; index++)
		{
			GameObject toggleObject = new GameObject("Toggle" + index);
			toggleObject.transform.SetParent(transform, false);

			GameObject labelObject = new GameObject("Label");
			labelObject.transform.SetParent(toggleObject.transform, false);
			labelObject.AddComponent<Text>().text = inLabels[index];

			Toggle toggle = toggleObject.AddComponent<Toggle>();
			int toggleIndex = index;
			toggle.onValueChanged.AddListener(inOn => ToggleChangedHandler(toggleIndex, inOn));
			_toggles.Add(toggle);
		}

		SetToggles(0);
	}

	public int GetCurrentToggleIndex()
	{
		return _currentIndex;
	}

	/// <summary>Turns on the given category (the current one when null) and populates the list for it.</summary>
	public void ShowCategory(int? inCategoryIndex)
	{
		SetToggles(inCategoryIndex ?? _currentIndex);
		if (_populateCoroutine != null)
		{
			StopCoroutine(_populateCoroutine);
		}
		_populateCoroutine = StartCoroutine(_populateCallback(_currentIndex));
	}

	private void ToggleChangedHandler(int inIndex, bool inOn)
	{
		if (_settingToggles)
		{
			return;
		}

		if (inOn && inIndex != _currentIndex)
		{
			ShowCategory(inIndex);
		}
		else
		{
			// The current toggle cannot be turned off, nor another turned on without choosing it.
			SetToggles(_currentIndex);
		}
	}

	private void SetToggles(int inIndex)
	{
		_currentIndex = inIndex;
		_settingToggles = true;
		for (int index = 0; index < _toggles.Count; index++)
		{
			_toggles[index].isOn = index == inIndex;
		}
		_settingToggles = false;
	}
}
