// Stand-in for UnityEngine.EventSystems.EventSystem with its input module: the drag threshold, and drags of the pointer (Input) sent to a UI object's drag handlers.
using System;

namespace UnityEngine.EventSystems
{
	public partial class EventSystem : UIBehaviour
	{
		/// <summary>
		/// The one enabled last.
		/// </summary>
		public static EventSystem current { get; private set; }

		/// <summary>
		/// Pixels the pointer moves from its press before it counts as a drag.
		/// </summary>
		public int pixelDragThreshold { get; set; } = 10;

		/// <summary>
		/// The UI object under the pointer: nothing is drawn, so no raycast finds it and the host names it (null: none).
		/// </summary>
		public GameObject pointerTarget { get; set; }

		private GameObject _pointerDrag;
		private Vector2 _pressPosition;
		private bool _dragging;

		private void OnEnable()
		{
			current = this;
		}

		private void OnDisable()
		{
			if (current == this)
			{
				current = null;
			}
		}

		/// <summary>
		/// As Unity's input module: a press on a UI object makes it the drag target; once the pointer has moved
		/// the threshold its begin-drag handlers are told, then its drag handlers each frame, and its end-drag
		/// handlers on release.
		/// </summary>
		private void Update()
		{
			PointerEventData data = new PointerEventData { position = new Vector2(Input.mousePosition.x, Input.mousePosition.y) };
			if (Input.GetMouseButtonDown(0))
			{
				_pointerDrag = pointerTarget;
				_pressPosition = data.position;
				_dragging = false;
			}
			if (_pointerDrag == null)
			{
				return;
			}
			if (Input.GetMouseButton(0))
			{
				if (!_dragging && (data.position - _pressPosition).sqrMagnitude >= pixelDragThreshold * pixelDragThreshold)
				{
					_dragging = true;
					Execute<IBeginDragHandler>(h => h.OnBeginDrag(data));
				}
				if (_dragging)
				{
					Execute<IDragHandler>(h => h.OnDrag(data));
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{
				if (_dragging)
				{
					Execute<IEndDragHandler>(h => h.OnEndDrag(data));
				}
				_pointerDrag = null;
			}
		}

		private void Execute<T>(Action<T> inCall)
		{
			foreach (Component component in _pointerDrag._components.ToArray())
			{
				if (component is T handler)
				{
					inCall(handler);
				}
			}
		}
	}
}
