using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.PopupScreens
{
	/// <summary>
	/// An On/Off switch over a Toggle: setting IsOn from code stays silent, a tap by the user raises
	/// OnValueChangedByUser.
	/// </summary>
	public class CustomToggleButton : MonoBehaviour
	{
		[SerializeField] private Toggle _toggle;
		// The On and Off labels: the popup using the switch sets their texts.
		[SerializeField] private Text _onText;
		[SerializeField] private Text _offText;

		private bool _settingFromCode;

		public UnityEvent<bool> OnValueChangedByUser { get; } = new UnityEvent<bool>();

		public bool IsOn
		{
			get { return _toggle.isOn; }
			set
			{
				_settingFromCode = true;
				_toggle.isOn = value;
				_settingFromCode = false;
			}
		}

		private void Awake()
		{
			_toggle.onValueChanged.AddListener( ToggleValueChangedHandler );
		}

		private void ToggleValueChangedHandler( bool inIsOn )
		{
			if( !_settingFromCode )
				OnValueChangedByUser.Invoke( inIsOn );
		}
	}
}
