// Stand-in for UnityEngine.Camera: its settings and Camera.main; nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Camera : Behaviour
	{
		/// <summary>
		/// Cameras in the order they were enabled.
		/// </summary>
		private static readonly List<Camera> _enabledCameras = new List<Camera>();

		public float orthographicSize { get; set; } = 5;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0);

		/// <summary>
		/// The first enabled camera of an active object still in the scene, or null.
		/// </summary>
		public static Camera main
		{
			get
			{
				_enabledCameras.RemoveAll(c => c == null);
				foreach (Camera camera in _enabledCameras)
				{
					if (camera.isActiveAndEnabled)
					{
						return camera;
					}
				}
				return null;
			}
		}

		private void OnEnable()
		{
			_enabledCameras.Remove(this);
			_enabledCameras.Add(this);
		}

		private void OnDisable()
		{
			_enabledCameras.Remove(this);
		}
	}
}
