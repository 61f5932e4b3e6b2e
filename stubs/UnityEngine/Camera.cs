// Stand-in for UnityEngine.Camera: its settings, Camera.main and screen and world points of an orthographic camera; nothing is rendered.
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

		/// <summary>
		/// Orthographic and not rotated: the screen (RectTransform.ScreenSize pixels from the bottom left,
		/// centred on the camera) is 2 * orthographicSize world units high.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 inPosition)
		{
			float unitsPerPixel = 2 * orthographicSize / RectTransform.ScreenSize.y;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (inPosition.x - RectTransform.ScreenSize.x / 2) * unitsPerPixel,
				centre.y + (inPosition.y - RectTransform.ScreenSize.y / 2) * unitsPerPixel, centre.z + inPosition.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 inPosition)
		{
			float pixelsPerUnit = RectTransform.ScreenSize.y / (2 * orthographicSize);
			Vector3 centre = transform.position;
			return new Vector3(RectTransform.ScreenSize.x / 2 + (inPosition.x - centre.x) * pixelsPerUnit,
				RectTransform.ScreenSize.y / 2 + (inPosition.y - centre.y) * pixelsPerUnit, inPosition.z - centre.z);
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
