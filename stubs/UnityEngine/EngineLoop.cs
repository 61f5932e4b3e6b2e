// Stand-in for the Unity player loop: frames, simulated time, lifecycle calls, coroutines, end-of-frame destruction and the host's touches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine
{
	/// <summary>
	/// Tests and the player drive the game with it (frames, and touches through Input). A frame: Time
	/// advances; pending Start()s; Update; coroutines; LateUpdate; end-of-frame coroutines; objects given
	/// to Destroy are destroyed.
	/// </summary>
	public static partial class EngineLoop
	{
		private static readonly List<GameObject> _liveObjects = new List<GameObject>();
		private static readonly List<Component> _pendingStart = new List<Component>();
		private static readonly List<Component> _updaters = new List<Component>();
		private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<Object, double>> _pendingDestroy = new List<KeyValuePair<Object, double>>();

		public static void RunFrame(float inDeltaSeconds = 1f / 30f)
		{
			// No FixedUpdate or physics step runs in a frame here, unlike Unity's player loop.
			Time.Advance(inDeltaSeconds);
			RunStarts();
			RunUpdates(false);
			RunCoroutines(false);
			RunUpdates(true);
			RunCoroutines(true);
			// Objects given to Destroy are destroyed here only after the end-of-frame coroutines.
			// Unity destroys them after the Update loop and before rendering, so a coroutine
			// resumed by WaitForEndOfFrame still finds them alive here but not in Unity.
			RunDestroys();
			_liveObjects.RemoveAll(o => o._destroyed);
			_updaters.RemoveAll(c => c._destroyed);
		}

		/// <summary>
		/// Runs frames until inSeconds of game time have passed.
		/// </summary>
		public static void RunFor(float inSeconds, float inStep = 1f / 30f)
		{
			double remaining = inSeconds;
			while (remaining > 1e-6)
			{
				float step = (float)Math.Min(inStep, remaining);
				RunFrame(step);
				remaining -= step;
			}
		}

		/// <summary>
		/// Runs frames, sleeping about 1 ms of real time each, until the condition holds (true)
		/// or inRealSecondsTimeout of real time have passed (false).
		/// </summary>
		public static bool RunUntil(Func<bool> inCondition, float inRealSecondsTimeout = 10f, float inStep = 1f / 30f)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (true)
			{
				if (inCondition())
				{
					return true;
				}
				if (watch.Elapsed.TotalSeconds >= inRealSecondsTimeout)
				{
					return false;
				}
				RunFrame(inStep);
				Thread.Sleep(1);
			}
		}

		/// <summary>
		/// A touch: a frame with the pointer pressed at inFrom, inFrames frames moving it evenly to inTo (screen
		/// pixels), and a frame releasing it there.
		/// </summary>
		public static void RunDrag(Vector3 inFrom, Vector3 inTo, int inFrames)
		{
			Input.SetPointer(true, inFrom);
			RunFrame();
			for (int i = 1; i <= inFrames; i++)
			{
				Input.SetPointer(true, inFrom + (inTo - inFrom) * ((float)i / inFrames));
				RunFrame();
			}
			Input.SetPointer(false, inTo);
			RunFrame();
		}

		/// <summary>
		/// Destroys every object (OnDisable/OnDestroy are called), drops coroutines, sets Time back to 0, releases the pointer
		/// and has PlayerPrefs read again from the file at their next use.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject gameObject in LiveObjects())
			{
				if (gameObject.transform._parent == null)
				{
					DestroyNow(gameObject);
				}
			}
			_liveObjects.Clear();
			_pendingStart.Clear();
			_updaters.Clear();
			_coroutines.Clear();
			_pendingDestroy.Clear();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Unload();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		internal static GameObject[] LiveObjects()
		{
			return _liveObjects.FindAll(o => !o._destroyed).ToArray();
		}

		internal static void AddLive(GameObject inGameObject)
		{
			_liveObjects.Add(inGameObject);
		}

		// ---- lifecycle ----

		internal static void ComponentAdded(Component inComponent)
		{
			Register(inComponent);
			if (inComponent._gameObject.activeInHierarchy)
			{
				Awaken(inComponent);
				Enable(inComponent);
			}
		}

		/// <summary>
		/// Puts a copied hierarchy (from Instantiate) into the scene and wakes it when active.
		/// </summary>
		internal static void MakeLive(GameObject inRoot)
		{
			MarkLive(inRoot.transform);
			if (inRoot.activeInHierarchy)
			{
				Activate(inRoot.transform);
			}
		}

		private static void MarkLive(Transform inTransform)
		{
			GameObject gameObject = inTransform._gameObject;
			gameObject._live = true;
			_liveObjects.Add(gameObject);
			foreach (Component component in gameObject._components)
			{
				Register(component);
			}
			foreach (Transform child in inTransform._children)
			{
				MarkLive(child);
			}
		}

		private static void Register(Component inComponent)
		{
			Lifecycle methods = Lifecycle.Of(inComponent);
			if (methods.Update != null || methods.LateUpdate != null)
			{
				_updaters.Add(inComponent);
			}
		}

		internal static void ActiveChanged(GameObject inGameObject, bool inNowActive)
		{
			if (inNowActive)
			{
				Activate(inGameObject.transform);
			}
			else
			{
				Deactivate(inGameObject.transform);
			}
		}

		private static void Activate(Transform inTransform)
		{
			GameObject gameObject = inTransform._gameObject;
			if (gameObject._destroyed || !gameObject.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in gameObject._components.ToArray())
			{
				Awaken(component);
				Enable(component);
			}
			foreach (Transform child in inTransform._children.ToArray())
			{
				Activate(child);
			}
		}

		/// <summary>
		/// OnDisable for the enabled components of the subtree; their coroutines stop.
		/// </summary>
		private static void Deactivate(Transform inTransform)
		{
			foreach (Component component in inTransform._gameObject._components.ToArray())
			{
				Disable(component);
				StopCoroutines(component);
			}
			foreach (Transform child in inTransform._children.ToArray())
			{
				Deactivate(child);
			}
		}

		internal static void EnabledChanged(Behaviour inBehaviour)
		{
			if (!inBehaviour._gameObject._live || inBehaviour._destroyed)
			{
				return;
			}
			if (inBehaviour._enabled)
			{
				Enable(inBehaviour);
			}
			else
			{
				Disable(inBehaviour);
			}
		}

		private static void Awaken(Component inComponent)
		{
			if (inComponent._awoken || inComponent._destroyed || !inComponent._gameObject.activeInHierarchy)
			{
				return;
			}
			inComponent._awoken = true;
			Lifecycle.Call(inComponent, Lifecycle.Of(inComponent).Awake);
		}

		private static void Enable(Component inComponent)
		{
			if (!inComponent._awoken || inComponent._enableCalled || inComponent._destroyed
				|| (inComponent is Behaviour behaviour && !behaviour._enabled) || !inComponent._gameObject.activeInHierarchy)
			{
				return;
			}
			inComponent._enableCalled = true;
			Lifecycle.Call(inComponent, Lifecycle.Of(inComponent).OnEnable);
			if (!inComponent._started)
			{
				_pendingStart.Add(inComponent);
			}
		}

		private static void Disable(Component inComponent)
		{
			if (!inComponent._enableCalled)
			{
				return;
			}
			inComponent._enableCalled = false;
			Lifecycle.Call(inComponent, Lifecycle.Of(inComponent).OnDisable);
		}

		private static void RunStarts()
		{
			while (_pendingStart.Count > 0)
			{
				Component[] batch = _pendingStart.ToArray();
				_pendingStart.Clear();
				foreach (Component component in batch)
				{
					if (!component._started && component._enableCalled && !component._destroyed)
					{
						component._started = true;
						Lifecycle.Call(component, Lifecycle.Of(component).Start);
					}
				}
			}
		}

		private static void RunUpdates(bool inLate)
		{
			foreach (Component component in _updaters.ToArray())
			{
				if (component._started && component._enableCalled && !component._destroyed)
				{
					Lifecycle methods = Lifecycle.Of(component);
					Lifecycle.Call(component, inLate ? methods.LateUpdate : methods.Update);
				}
			}
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object inObject, float inSeconds)
		{
			_pendingDestroy.Add(new KeyValuePair<Object, double>(inObject, Time._time + inSeconds));
		}

		private static void RunDestroys()
		{
			List<KeyValuePair<Object, double>> due = _pendingDestroy.FindAll(p => p.Value <= Time._time + 1e-6);
			_pendingDestroy.RemoveAll(p => p.Value <= Time._time + 1e-6);
			foreach (KeyValuePair<Object, double> pending in due)
			{
				if (pending.Key)
				{
					DestroyNow(pending.Key);
				}
			}
		}

		internal static void DestroyNow(Object inObject)
		{
			if (inObject is GameObject gameObject)
			{
				if (gameObject._live && gameObject.activeInHierarchy)
				{
					Deactivate(gameObject.transform);
				}
				DestroyTree(gameObject.transform);
				gameObject.transform.Attach(null);
			}
			else if (inObject is Transform)
			{
				Debug.LogError("Destroying the Transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (inObject is Component component)
			{
				EndComponent(component);
				component._gameObject._components.Remove(component);
			}
			else
			{
				inObject._destroyed = true;
			}
		}

		private static void DestroyTree(Transform inTransform)
		{
			foreach (Transform child in inTransform._children.ToArray())
			{
				DestroyTree(child);
			}
			GameObject gameObject = inTransform._gameObject;
			foreach (Component component in gameObject._components.ToArray())
			{
				EndComponent(component);
			}
			gameObject._destroyed = true;
		}

		private static void EndComponent(Component inComponent)
		{
			if (inComponent._destroyed)
			{
				return;
			}
			if (inComponent._gameObject._live)
			{
				Disable(inComponent);
				StopCoroutines(inComponent);
				if (inComponent._awoken)
				{
					Lifecycle.Call(inComponent, Lifecycle.Of(inComponent).OnDestroy);
				}
			}
			inComponent._destroyed = true;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour inOwner, IEnumerator inRoutine)
		{
			if (inRoutine == null)
			{
				Debug.LogError("StartCoroutine: the routine is null");
				return null;
			}
			if (inOwner._destroyed || !inOwner._gameObject._live || !inOwner._gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + inOwner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine { _owner = inOwner };
			coroutine._stack.Push(inRoutine);
			_coroutines.Add(coroutine);
			Advance(coroutine);
			return coroutine;
		}

		internal static void StopCoroutine(Coroutine inCoroutine)
		{
			Finish(inCoroutine);
		}

		/// <summary>
		/// Stops all the owner's coroutines.
		/// </summary>
		internal static void StopCoroutines(Component inOwner)
		{
			foreach (Coroutine coroutine in _coroutines.ToArray())
			{
				if (coroutine._owner == (object)inOwner)
				{
					Finish(coroutine);
				}
			}
		}

		private static void Finish(Coroutine inCoroutine)
		{
			inCoroutine._done = true;
			inCoroutine._stack.Clear();
			inCoroutine._waitingOn = null;
			_coroutines.Remove(inCoroutine);
		}

		/// <summary>
		/// Steps the routine until it yields something to wait on; a yielded IEnumerator runs nested.
		/// </summary>
		private static void Advance(Coroutine inCoroutine)
		{
			inCoroutine._waitingOn = null;
			while (inCoroutine._stack.Count > 0)
			{
				IEnumerator top = inCoroutine._stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(inCoroutine);
					return;
				}
				if (inCoroutine._done)
				{
					return;
				}
				if (!moved)
				{
					inCoroutine._stack.Pop();
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator nested)
				{
					inCoroutine._stack.Push(nested);
					continue;
				}
				inCoroutine._waitingOn = yielded;
				inCoroutine._waitFrame = Time.frameCount;
				if (yielded is WaitForSeconds wait)
				{
					inCoroutine._resumeTime = Time._time + wait._seconds;
				}
				return;
			}
			Finish(inCoroutine);
		}

		private static void RunCoroutines(bool inEndOfFrame)
		{
			foreach (Coroutine coroutine in _coroutines.ToArray())
			{
				if (coroutine._done)
				{
					continue;
				}
				if (coroutine._owner._destroyed || !coroutine._owner._gameObject.activeInHierarchy)
				{
					Finish(coroutine);
					continue;
				}
				if (IsReady(coroutine, inEndOfFrame))
				{
					Advance(coroutine);
				}
			}
		}

		private static bool IsReady(Coroutine inCoroutine, bool inEndOfFrame)
		{
			object waitingOn = inCoroutine._waitingOn;
			if (waitingOn is WaitForEndOfFrame)
			{
				return inEndOfFrame;
			}
			if (inEndOfFrame || Time.frameCount <= inCoroutine._waitFrame)
			{
				return false;
			}
			switch (waitingOn)
			{
				case WaitForSeconds _:
					return Time._time + 1e-5 >= inCoroutine._resumeTime;
				case Coroutine other:
					return other._done;
				// Any yielded value not handled above, null included, resumes at the next frame's
				// coroutine step. Unity resumes a WaitForFixedUpdate after the physics step
				// instead, and an AsyncOperation only once it is done.
				default:
					return true;
			}
		}
	}
}
