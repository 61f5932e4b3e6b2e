using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that is not a MonoBehaviour, on one object kept across scenes.
/// </summary>
public static class CoroutineUtility
{
	private class RunnerClass : MonoBehaviour
	{
	}

	private static RunnerClass _runner;

	/// <summary>
	/// Starts the routine at once: it runs up to its first yield before this returns.
	/// </summary>
	public static Coroutine StartCoroutineImmediate(IEnumerator inRoutine)
	{
		if (_runner == null)
		{
			GameObject runnerObject = new GameObject("CoroutineUtility");
			Object.DontDestroyOnLoad(runnerObject);
			_runner = runnerObject.AddComponent<RunnerClass>();
		}
		return _runner.StartCoroutine(inRoutine);
	}

	public static void StopPreviousCoroutine(Coroutine inCoroutine)
	{
		if (inCoroutine != null && _runner != null)
		{
			_runner.StopCoroutine(inCoroutine);
		}
	}
}
