// Stand-in for UnityEngine.Component: something attached to a GameObject.
namespace UnityEngine
{
	public partial class Component : Object
	{
		internal GameObject _gameObject;

		// Lifecycle bookkeeping kept by the EngineLoop.
		internal bool _awoken;
		internal bool _enableCalled;
		internal bool _started;

		public GameObject gameObject
		{
			get { return _gameObject; }
		}

		public Transform transform
		{
			get { return _gameObject?.transform; }
		}

		public T GetComponent<T>()
		{
			return _gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>(bool inIncludeInactive = false)
		{
			return _gameObject.GetComponentInChildren<T>(inIncludeInactive);
		}

		public T[] GetComponentsInChildren<T>(bool inIncludeInactive = false)
		{
			return _gameObject.GetComponentsInChildren<T>(inIncludeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return _gameObject.GetComponentInParent<T>();
		}
	}
}
