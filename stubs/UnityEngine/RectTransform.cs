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

		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		public Vector2 anchoredPosition { get; set; }

		public Vector3 anchoredPosition3D
		{
			get { return new Vector3(anchoredPosition.x, anchoredPosition.y, _localPosition.z); }
			set
			{
				anchoredPosition = new Vector2(value.x, value.y);
				_localPosition.z = value.z;
			}
		}

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set
			{
				Vector2 offset = value - offsetMin;
				sizeDelta -= offset;
				anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot);
			}
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set
			{
				Vector2 offset = value - offsetMax;
				sizeDelta += offset;
				anchoredPosition += Vector2.Scale(offset, pivot);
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
					size = Vector2.Scale(parentSize, anchorMax - anchorMin) + sizeDelta;
				}
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}

		public override Vector3 localPosition
		{
			get
			{
				Vector2 reference = AnchorReference();
				return new Vector3(reference.x + anchoredPosition.x, reference.y + anchoredPosition.y, _localPosition.z);
			}
			set
			{
				Vector2 reference = AnchorReference();
				anchoredPosition = new Vector2(value.x - reference.x, value.y - reference.y);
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
				r.x + r.width * (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x),
				r.y + r.height * (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y));
		}
	}
}
