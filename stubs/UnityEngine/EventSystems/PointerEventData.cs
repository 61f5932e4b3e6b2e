// Stand-in for UnityEngine.EventSystems.PointerEventData: a pointer (touch) event; there is no pointer here.
namespace UnityEngine.EventSystems
{
	public partial class PointerEventData
	{
	}
}
