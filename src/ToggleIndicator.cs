using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A page dot of a carousel: its toggle shows the selected page, its mark a collected one, and
/// touching it raises TouchEvent.
/// </summary>
public class ToggleIndicator : MonoBehaviour
{
	[SerializeField] private Toggle _toggle;
	[SerializeField] private GameObject _collectedMark;

	private bool _isSelected;
	private bool _settingToggle;

	public event EventHandler TouchEvent;

	public int Index { get; private set; }

	public bool isSelected
	{
		get { return _isSelected; }
		set
		{
			_isSelected = value;
			ShowSelected();
		}
	}

	public bool isCollected
	{
		get { return _collectedMark.activeSelf; }
		set { _collectedMark.SetActive(value); }
	}

	public void Initialise(int inIndex)
	{
		Index = inIndex;
		_toggle.onValueChanged.AddListener(ToggleChangedHandler);
	}

	private void ToggleChangedHandler(bool inOn)
	{
		if (_settingToggle)
		{
			return;
		}

		// The dot keeps showing the selected page; the touch only asks to go there.
		ShowSelected();
		if (TouchEvent != null)
		{
			TouchEvent(this, EventArgs.Empty);
		}
	}

	private void ShowSelected()
	{
		_settingToggle = true;
		_toggle.isOn = _isSelected;
		_settingToggle = false;
	}
}
