// Stand-in for UnityEngine.EventSystems.IBeginDragHandler: told when a drag starts.
namespace UnityEngine.EventSystems
{
	public partial interface IBeginDragHandler : IEventSystemHandler
	{
		void OnBeginDrag(PointerEventData inEventData);
	}
}
