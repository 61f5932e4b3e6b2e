// Stand-in for UnityEngine.UI.Selectable: the base of the UI controls; holds whether it can be used.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public partial class Selectable : UIBehaviour
	{
		public bool interactable { get; } = true;

		/// <summary>
		/// Active, enabled and interactable: what a tap needs.
		/// </summary>
		internal bool CanBeTapped
		{
			get { return isActiveAndEnabled && interactable; }
		}
	}
}
