// Stand-in for UnityEngine.EventSystems.PointerEventData: a pointer (touch) event, where the pointer is.
namespace UnityEngine.EventSystems
{
	public partial class PointerEventData
	{
		/// <summary>
		/// In screen pixels.
		/// </summary>
		public Vector2 position { get; set; }
	}
}
