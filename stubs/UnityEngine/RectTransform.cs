// Stand-in for UnityEngine.RectTransform: a UI rectangle placed by anchors, pivot and offsets inside its parent's rect.
namespace UnityEngine
{
	/// <summary>
	/// Every object here carries one. An object without a parent fills the screen (1080 x 1920), like a canvas.
	/// localPosition is derived: the anchor reference point in the parent's rect plus anchoredPosition.
	/// </summary>
	public partial class RectTransform : Transform
	{
		public static readonly Vector2 ScreenSize = new Vector2(1080, 1920);

		private Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
		private Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
		private Vector2 _pivot = new Vector2(0.5f, 0.5f);
		private Vector2 _sizeDelta = new Vector2(100, 100);
		private Vector2 _anchoredPosition;

		public Vector2 anchorMin
		{
			get { return _anchorMin; }
			set { _anchorMin = value; }
		}

		public Vector2 anchorMax
		{
			get { return _anchorMax; }
			set { _anchorMax = value; }
		}

		public Vector2 pivot
		{
			get { return _pivot; }
			set { _pivot = value; }
		}

		public Vector2 sizeDelta
		{
			get { return _sizeDelta; }
			set { _sizeDelta = value; }
		}

		public Vector2 anchoredPosition
		{
			get { return _anchoredPosition; }
			set { _anchoredPosition = value; }
		}

		public Vector3 anchoredPosition3D
		{
			get { return new Vector3(_anchoredPosition.x, _anchoredPosition.y, _localPosition.z); }
			set
			{
				_anchoredPosition = new Vector2(value.x, value.y);
				_localPosition.z = value.z;
			}
		}

		public Vector2 offsetMin
		{
			get { return _anchoredPosition - Vector2.Scale(_sizeDelta, _pivot); }
			set
			{
				Vector2 offset = value - offsetMin;
				_sizeDelta -= offset;
				_anchoredPosition += Vector2.Scale(offset, Vector2.one - _pivot);
			}
		}

		public Vector2 offsetMax
		{
			get { return _anchoredPosition + Vector2.Scale(_sizeDelta, Vector2.one - _pivot); }
			set
			{
				Vector2 offset = value - offsetMax;
				_sizeDelta += offset;
				_anchoredPosition += Vector2.Scale(offset, _pivot);
			}
		}

		/// <summary>
		/// The rectangle in local space: size from the parent's rect, anchors and sizeDelta; corner from the pivot.
		/// </summary>
		public Rect rect
		{
			get
			{
				Vector2 size = ScreenSize;
				if (_parent is RectTransform parentRect)
				{
					Vector2 parentSize = parentRect.rect.size;
					size = Vector2.Scale(parentSize, _anchorMax - _anchorMin) + _sizeDelta;
				}
				return new Rect(-_pivot.x * size.x, -_pivot.y * size.y, size.x, size.y);
			}
		}

		public override Vector3 localPosition
		{
			get
			{
				Vector2 reference = AnchorReference();
				return new Vector3(reference.x + _anchoredPosition.x, reference.y + _anchoredPosition.y, _localPosition.z);
			}
			set
			{
				Vector2 reference = AnchorReference();
				_anchoredPosition = new Vector2(value.x - reference.x, value.y - reference.y);
				_localPosition.z = value.z;
			}
		}

		/// <summary>
		/// The point of the parent's rect that anchoredPosition is measured from.
		/// </summary>
		private Vector2 AnchorReference()
		{
			if (!(_parent is RectTransform parentRect))
			{
				return Vector2.zero;
			}
			Rect r = parentRect.rect;
			return new Vector2(
				r.x + r.width * (_anchorMin.x + (_anchorMax.x - _anchorMin.x) * _pivot.x),
				r.y + r.height * (_anchorMin.y + (_anchorMax.y - _anchorMin.y) * _pivot.y));
		}
	}
}
