// Stand-in for UnityEngine.WaitForSeconds: a coroutine waits that many seconds of game time.
namespace UnityEngine
{
	public sealed partial class WaitForSeconds
	{
		internal readonly float _seconds;

		public WaitForSeconds(float inSeconds)
		{
			_seconds = inSeconds;
		}
	}
}
