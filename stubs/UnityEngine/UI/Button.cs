// Stand-in for UnityEngine.UI.Button: a tappable control raising onClick.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public partial class Button : Selectable
	{
		public partial class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

		/// <summary>
		/// Stand-in for a tap (there is no pointer): raises onClick when active, enabled and interactable.
		/// </summary>
		public void Press()
		{
			if (CanBeTapped)
			{
				onClick.Invoke();
			}
		}
	}
}
