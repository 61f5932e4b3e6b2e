// Stand-in for UnityEngine.UI.ScrollRect: a scroll view moving its content; keeps velocity and slows it down each frame.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// No dragging here; a velocity set by code moves the content and decays (inertia) as in Unity. No elastic bounds.
	/// </summary>
	public partial class ScrollRect : UIBehaviour
	{
		private const float DECELERATION_RATE = 0.135f;

		public RectTransform content { get; set; }
		public Vector2 velocity { get; set; }

		public virtual void StopMovement()
		{
			velocity = Vector2.zero;
		}

		protected virtual void LateUpdate()
		{
			if (content == null || velocity == Vector2.zero)
			{
				return;
			}
			float deltaTime = Time.unscaledDeltaTime;
			Vector2 newVelocity = velocity * Mathf.Pow(DECELERATION_RATE, deltaTime);
			newVelocity.x = Mathf.Abs(newVelocity.x) >= 1 ? newVelocity.x : 0;
			newVelocity.y = Mathf.Abs(newVelocity.y) >= 1 ? newVelocity.y : 0;
			velocity = newVelocity;
			content.anchoredPosition += newVelocity * deltaTime;
		}
	}
}
