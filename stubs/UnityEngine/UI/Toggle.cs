// Stand-in for UnityEngine.UI.Toggle: an on/off control raising onValueChanged when isOn changes.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public partial class Toggle : Selectable
	{
		public partial class ToggleEvent : UnityEvent<bool>
		{
		}

		private bool _isOn = true;

		public ToggleEvent onValueChanged { get; } = new ToggleEvent();

		public bool isOn
		{
			get { return _isOn; }
			set
			{
				if (_isOn == value)
				{
					return;
				}
				_isOn = value;
				onValueChanged.Invoke(value);
			}
		}

		/// <summary>
		/// Stand-in for a tap (there is no pointer): flips isOn when active, enabled and interactable.
		/// </summary>
		public void Press()
		{
			if (CanBeTapped)
			{
				isOn = !isOn;
			}
		}
	}
}
