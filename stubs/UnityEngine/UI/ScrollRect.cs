// Stand-in for UnityEngine.UI.ScrollRect: a scroll view moving its content; dragged, the content follows the pointer; let go, it keeps the drag's velocity and slows down each frame.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Dragging and inertia as in Unity; no elastic bounds.
	/// </summary>
	public partial class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		private const float DECELERATION_RATE = 0.135f;

		public RectTransform content { get; set; }
		public Vector2 velocity { get; set; }

		private bool _dragging;
		private Vector2 _pointerStart;
		private Vector2 _contentStart;
		private Vector2 _previousPosition;

		public virtual void StopMovement()
		{
			velocity = Vector2.zero;
		}

		public virtual void OnBeginDrag(PointerEventData inEventData)
		{
			_dragging = true;
			_pointerStart = inEventData.position;
			_contentStart = content.anchoredPosition;
			_previousPosition = _contentStart;
		}

		public virtual void OnDrag(PointerEventData inEventData)
		{
			content.anchoredPosition = _contentStart + (inEventData.position - _pointerStart);
		}

		public virtual void OnEndDrag(PointerEventData inEventData)
		{
			_dragging = false;
		}

		/// <summary>
		/// While dragged, the velocity follows the content's movement; after, the content moves on with it.
		/// </summary>
		protected virtual void LateUpdate()
		{
			if (content == null)
			{
				return;
			}
			float deltaTime = Time.unscaledDeltaTime;
			if (_dragging)
			{
				Vector2 dragVelocity = (content.anchoredPosition - _previousPosition) / deltaTime;
				velocity = velocity + (dragVelocity - velocity) * Mathf.Clamp01(deltaTime * 10);
				_previousPosition = content.anchoredPosition;
				return;
			}
			if (velocity == Vector2.zero)
			{
				return;
			}
			Vector2 newVelocity = velocity * Mathf.Pow(DECELERATION_RATE, deltaTime);
			newVelocity.x = Mathf.Abs(newVelocity.x) >= 1 ? newVelocity.x : 0;
			newVelocity.y = Mathf.Abs(newVelocity.y) >= 1 ? newVelocity.y : 0;
			velocity = newVelocity;
			content.anchoredPosition += newVelocity * deltaTime;
		}
	}
}
