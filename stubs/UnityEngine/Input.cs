// Stand-in for UnityEngine.Input: there is no touch screen, so the multi-touch setting changes nothing.
namespace UnityEngine
{
	public partial class Input
	{
		public static bool multiTouchEnabled
		{
			set { }
		}
	}
}
