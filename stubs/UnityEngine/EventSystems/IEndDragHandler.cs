// Stand-in for UnityEngine.EventSystems.IEndDragHandler: told when a drag ends.
namespace UnityEngine.EventSystems
{
	public partial interface IEndDragHandler : IEventSystemHandler
	{
		void OnEndDrag(PointerEventData inEventData);
	}
}
