// Stand-in for UnityEngine.EventSystems.IEventSystemHandler: the base of the input event interfaces.
namespace UnityEngine.EventSystems
{
	public partial interface IEventSystemHandler
	{
	}
}
