// Stand-in for UnityEngine.Input: there is no touch screen; only the multi-touch setting is kept.
namespace UnityEngine
{
	public partial class Input
	{
		public static bool multiTouchEnabled { get; set; } = true;
	}
}
