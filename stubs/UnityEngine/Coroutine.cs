// Stand-in for UnityEngine.Coroutine: a running routine; another coroutine can yield it to wait for its end.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed partial class Coroutine
	{
		internal MonoBehaviour _owner;

		/// <summary>
		/// The routine and the nested routines it is waiting on, innermost on top.
		/// </summary>
		internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();

		internal object _waitingOn;
		internal int _waitFrame;
		internal double _resumeTime;
		internal bool _done;

		internal Coroutine()
		{
		}
	}
}
