// Stand-in for UnityEngine.Events.UnityEvent<T0>: a list of one-argument listeners called by Invoke.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public partial class UnityEvent<T0> : UnityEventBase
	{
		private List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> inCall)
		{
			_listeners.Add(inCall);
		}

		public void Invoke(T0 inArg0)
		{
			foreach (UnityAction<T0> listener in _listeners.ToArray())
			{
				listener(inArg0);
			}
		}

		internal override UnityEventBase Copy()
		{
			UnityEvent<T0> copy = (UnityEvent<T0>)MemberwiseClone();
			copy._listeners = new List<UnityAction<T0>>();
			return copy;
		}
	}
}
