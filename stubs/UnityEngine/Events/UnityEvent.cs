// Stand-in for UnityEngine.Events.UnityEvent: a list of listeners called by Invoke.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public partial class UnityEvent : UnityEventBase
	{
		private List<UnityAction> _listeners = new List<UnityAction>();

		public void AddListener(UnityAction inCall)
		{
			_listeners.Add(inCall);
		}

		public void RemoveListener(UnityAction inCall)
		{
			_listeners.RemoveAll(listener => listener == inCall);
		}

		/// <summary>
		/// Calls the listeners in the order they were added; those added meanwhile wait for the next Invoke.
		/// </summary>
		public void Invoke()
		{
			foreach (UnityAction listener in _listeners.ToArray())
			{
				listener();
			}
		}

		internal override UnityEventBase Copy()
		{
			UnityEvent copy = (UnityEvent)MemberwiseClone();
			copy._listeners = new List<UnityAction>();
			return copy;
		}
	}
}
