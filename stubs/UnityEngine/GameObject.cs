// Stand-in for UnityEngine.GameObject: a named object with components, an active flag and a place in the hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;

		/// <summary>
		/// True when in the scene; false for a prefab asset (no lifecycle calls).
		/// </summary>
		internal bool _live;

		private readonly Transform _transform;

		public GameObject(string inName) : this(inName, true)
		{
		}

		public GameObject(string inName, params Type[] inComponents) : this(inName, true)
		{
			foreach (Type type in inComponents)
			{
				AddComponent(type);
			}
		}

		internal GameObject(string inName, bool inLive)
		{
			_name = inName;
			// Every object gets a RectTransform here, whereas a new GameObject in Unity gets a
			// plain Transform. A cast of its transform to RectTransform therefore succeeds here
			// but not in Unity.
			_transform = new RectTransform();
			_transform._gameObject = this;
			_components.Add(_transform);
			_live = inLive;
			if (inLive)
			{
				EngineLoop.AddLive(this);
			}
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = _transform._parent;
				return _activeSelf && (parent == null || parent._gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool inValue)
		{
			if (_activeSelf == inValue)
			{
				return;
			}
			bool wasActive = activeInHierarchy;
			_activeSelf = inValue;
			if (_live && wasActive != activeInHierarchy)
			{
				EngineLoop.ActiveChanged(this, !wasActive);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type inType)
		{
			if (typeof(Transform).IsAssignableFrom(inType))
			{
				return _transform;
			}
			foreach (RequireComponent require in inType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(require.m_Type0) == null)
				{
					AddComponent(require.m_Type0);
				}
			}
			Component component = (Component)Activator.CreateInstance(inType, true);
			component._gameObject = this;
			_components.Add(component);
			if (_live)
			{
				EngineLoop.ComponentAdded(component);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in _components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default;
		}

		public Component GetComponent(Type inType)
		{
			foreach (Component component in _components)
			{
				if (inType.IsInstanceOfType(component))
				{
					return component;
				}
			}
			return null;
		}

		/// <summary>
		/// Depth first from this object; inactive objects are skipped unless inIncludeInactive.
		/// </summary>
		public T GetComponentInChildren<T>(bool inIncludeInactive = false)
		{
			T[] found = GetComponentsInChildren<T>(inIncludeInactive);
			return found.Length > 0 ? found[0] : default;
		}

		public T[] GetComponentsInChildren<T>(bool inIncludeInactive = false)
		{
			List<T> found = new List<T>();
			CollectInChildren(_transform, inIncludeInactive, found);
			return found.ToArray();
		}

		private static void CollectInChildren<T>(Transform inTransform, bool inIncludeInactive, List<T> outFound)
		{
			GameObject gameObject = inTransform._gameObject;
			if (!inIncludeInactive && !gameObject.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in gameObject._components)
			{
				if (component is T typed)
				{
					outFound.Add(typed);
				}
			}
			foreach (Transform child in inTransform._children)
			{
				CollectInChildren(child, inIncludeInactive, outFound);
			}
		}

		public T GetComponentInParent<T>()
		{
			for (Transform current = _transform; current != null; current = current._parent)
			{
				if (current._gameObject.activeInHierarchy)
				{
					T found = current._gameObject.GetComponent<T>();
					if (found != null)
					{
						return found;
					}
				}
			}
			return default;
		}

		/// <summary>
		/// An active object in the scene by name, or by path "a/b" from a root object.
		/// </summary>
		public static GameObject Find(string inName)
		{
			string[] parts = inName.Trim('/').Split('/', 2);
			foreach (GameObject gameObject in EngineLoop.LiveObjects())
			{
				if (!gameObject.activeInHierarchy || gameObject.name != parts[0])
				{
					continue;
				}
				if (parts.Length == 1)
				{
					return gameObject;
				}
				if (gameObject._transform._parent == null)
				{
					Transform found = gameObject._transform.Find(parts[1]);
					if (found != null && found._gameObject.activeInHierarchy)
					{
						return found._gameObject;
					}
				}
			}
			return null;
		}
	}
}
