// Stand-in for UnityEngine.UI.Scrollbar: a position in [0, 1] raising onValueChanged when it changes.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public partial class Scrollbar : Selectable
	{
		public partial class ScrollEvent : UnityEvent<float>
		{
		}

		private float _value;

		public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

		public float value
		{
			get { return _value; }
			set
			{
				float newValue = Mathf.Clamp01(value);
				if (_value == newValue)
				{
					return;
				}
				_value = newValue;
				onValueChanged.Invoke(newValue);
			}
		}
	}
}
