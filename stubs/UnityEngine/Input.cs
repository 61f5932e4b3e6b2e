// Stand-in for UnityEngine.Input: the pointer (one touch, arriving as mouse button 0) that the host moves through EngineLoop.RunDrag; the multi-touch setting changes nothing.
namespace UnityEngine
{
	public partial class Input
	{
		private static bool _held;
		private static Vector3 _position;
		/// <summary>
		/// The frame in which the button last went down or up.
		/// </summary>
		private static int _changeFrame = -1;

		public static bool multiTouchEnabled
		{
			set { }
		}

		/// <summary>
		/// In screen pixels (RectTransform.ScreenSize), from the bottom left.
		/// </summary>
		public static Vector3 mousePosition
		{
			get { return _position; }
		}

		public static bool GetMouseButton(int inButton)
		{
			return inButton == 0 && _held;
		}

		/// <summary>
		/// True in the one frame in which the press happened.
		/// </summary>
		public static bool GetMouseButtonDown(int inButton)
		{
			return GetMouseButton(inButton) && Time.frameCount == _changeFrame;
		}

		/// <summary>
		/// True in the one frame in which the release happened.
		/// </summary>
		public static bool GetMouseButtonUp(int inButton)
		{
			return inButton == 0 && !_held && Time.frameCount == _changeFrame;
		}

		/// <summary>
		/// The pointer as the next frame sees it (held or not, where); EngineLoop.RunDrag sets it.
		/// </summary>
		internal static void SetPointer(bool inHeld, Vector3 inPosition)
		{
			if (inHeld != _held)
			{
				_changeFrame = Time.frameCount + 1;
			}
			_held = inHeld;
			_position = inPosition;
		}

		internal static void Reset()
		{
			_held = false;
			_changeFrame = -1;
		}
	}
}
