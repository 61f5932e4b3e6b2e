// Stand-in for UnityEngine.Time: simulated game time, advanced by the EngineLoop frame by frame.
namespace UnityEngine
{
	public partial class Time
	{
		internal static double _time;
		private static float _deltaTime;
		private static int _frameCount;

		public static float time { get { return (float)_time; } }
		public static float deltaTime { get { return _deltaTime; } }
		/// <summary>
		/// Same value as deltaTime in this stub; Unity's ignores timeScale.
		/// </summary>
		public static float unscaledDeltaTime { get { return _deltaTime; } }
		public static int frameCount { get { return _frameCount; } }

		internal static void Advance(float inDeltaSeconds)
		{
			_deltaTime = inDeltaSeconds;
			_time += inDeltaSeconds;
			_frameCount++;
		}

		internal static void Reset()
		{
			_time = 0;
			_deltaTime = 0;
			_frameCount = 0;
		}
	}
}
