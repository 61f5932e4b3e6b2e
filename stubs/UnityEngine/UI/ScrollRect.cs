// Stand-in for UnityEngine.UI.ScrollRect: a scroll view moving its content; keeps velocity and slows it down each frame.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// No dragging here; a velocity set by code moves the content and decays (inertia) as in Unity. No elastic bounds.
	/// </summary>
	public partial class ScrollRect : UIBehaviour
	{
		public partial class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		public RectTransform content { get; set; }
		public RectTransform viewport { get; set; }
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public bool inertia { get; set; } = true;
		public float decelerationRate { get; set; } = 0.135f;
		public Vector2 velocity { get; set; }
		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

		public virtual void StopMovement()
		{
			velocity = Vector2.zero;
		}

		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set
			{
				horizontalNormalizedPosition = value.x;
				verticalNormalizedPosition = value.y;
			}
		}

		/// <summary>
		/// 0 with the content's left edge at the view's left edge, 1 with the right edges together.
		/// </summary>
		public float horizontalNormalizedPosition
		{
			get { return GetNormalized(0); }
			set { SetNormalized(0, value); }
		}

		/// <summary>
		/// 0 with the content's bottom edge at the view's bottom edge, 1 with the top edges together.
		/// </summary>
		public float verticalNormalizedPosition
		{
			get { return GetNormalized(1); }
			set { SetNormalized(1, value); }
		}

		protected virtual void LateUpdate()
		{
			if (content == null || velocity == Vector2.zero)
			{
				return;
			}
			if (!inertia)
			{
				velocity = Vector2.zero;
				return;
			}
			float deltaTime = Time.unscaledDeltaTime;
			Vector2 newVelocity = velocity * Mathf.Pow(decelerationRate, deltaTime);
			newVelocity.x = horizontal && Mathf.Abs(newVelocity.x) >= 1 ? newVelocity.x : 0;
			newVelocity.y = vertical && Mathf.Abs(newVelocity.y) >= 1 ? newVelocity.y : 0;
			velocity = newVelocity;
			content.anchoredPosition += newVelocity * deltaTime;
			onValueChanged.Invoke(normalizedPosition);
		}

		private RectTransform View
		{
			get { return viewport != null ? viewport : (RectTransform)transform; }
		}

		/// <summary>
		/// The view's and the content's lowest point and size along an axis, in the view's space.
		/// </summary>
		private void Measure(int inAxis, out float outViewMin, out float outViewSize, out float outContentMin, out float outContentSize)
		{
			RectTransform view = View;
			Rect viewRect = view.rect;
			Rect contentRect = content.rect;
			Vector3 contentMin = view.InverseTransformPoint(content.TransformPoint(new Vector3(contentRect.xMin, contentRect.yMin, 0)));
			Vector3 contentMax = view.InverseTransformPoint(content.TransformPoint(new Vector3(contentRect.xMax, contentRect.yMax, 0)));
			outViewMin = inAxis == 0 ? viewRect.xMin : viewRect.yMin;
			outViewSize = inAxis == 0 ? viewRect.width : viewRect.height;
			outContentMin = inAxis == 0 ? contentMin.x : contentMin.y;
			outContentSize = inAxis == 0 ? contentMax.x - contentMin.x : contentMax.y - contentMin.y;
		}

		private float GetNormalized(int inAxis)
		{
			if (content == null)
			{
				return 0;
			}
			Measure(inAxis, out float viewMin, out float viewSize, out float contentMin, out float contentSize);
			if (contentSize <= viewSize)
			{
				return viewMin > contentMin ? 1 : 0;
			}
			return (viewMin - contentMin) / (contentSize - viewSize);
		}

		private void SetNormalized(int inAxis, float inValue)
		{
			if (content == null)
			{
				return;
			}
			Measure(inAxis, out float viewMin, out float viewSize, out float contentMin, out float contentSize);
			float offset = viewMin - inValue * (contentSize - viewSize) - contentMin;
			if (Mathf.Abs(offset) < 0.01f)
			{
				return;
			}
			Vector2 position = content.anchoredPosition;
			if (inAxis == 0)
			{
				position.x += offset;
			}
			else
			{
				position.y += offset;
			}
			content.anchoredPosition = position;
			onValueChanged.Invoke(normalizedPosition);
		}
	}
}
