// Stand-in for UnityEngine.UI.InputField: a text entry; setting text raises onValueChanged.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public partial class InputField : Selectable
	{
		public partial class OnChangeEvent : UnityEvent<string>
		{
		}

		private string _text = "";

		public Graphic placeholder { get; set; }

		public OnChangeEvent onValueChanged { get; } = new OnChangeEvent();

		public string text
		{
			get { return _text; }
			set
			{
				// No character limit or content-type filtering here, unlike Unity.
				string newText = value ?? "";
				if (_text == newText)
				{
					return;
				}
				_text = newText;
				onValueChanged.Invoke(newText);
			}
		}
	}
}
