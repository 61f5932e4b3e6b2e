// Stand-in for UnityEngine.EventSystems.IDragHandler: told each frame of a drag.
namespace UnityEngine.EventSystems
{
	public partial interface IDragHandler : IEventSystemHandler
	{
		void OnDrag(PointerEventData inEventData);
	}
}
