// Stand-in for UnityEngine.MonoBehaviour: a script component; its lifecycle methods are called by the EngineLoop.
using System.Collections;

namespace UnityEngine
{
	public partial class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the routine at once up to its first yield, then on later frames; null when the object is inactive.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator inRoutine)
		{
			return EngineLoop.StartCoroutine(this, inRoutine);
		}

		public void StopCoroutine(Coroutine inRoutine)
		{
			if (inRoutine != null && inRoutine._owner == this)
			{
				EngineLoop.StopCoroutine(inRoutine);
			}
		}
	}
}
