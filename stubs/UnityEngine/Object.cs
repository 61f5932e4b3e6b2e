// Stand-in for UnityEngine.Object: the base of every engine object; a destroyed object compares equal to null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Object
	{
		internal bool _destroyed;

		/// <summary>
		/// A component's name is its GameObject's name.
		/// </summary>
		public string name
		{
			get
			{
				if (this is Component component)
				{
					return component._gameObject?._name;
				}
				return _name;
			}
			set
			{
				if (this is Component component)
				{
					if (component._gameObject != null)
					{
						component._gameObject._name = value;
					}
					return;
				}
				_name = value;
			}
		}

		internal string _name;

		public static implicit operator bool(Object inObject)
		{
			return !IsNull(inObject);
		}

		public static bool operator ==(Object inA, Object inB)
		{
			bool aNull = IsNull(inA);
			bool bNull = IsNull(inB);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(inA, inB);
		}

		public static bool operator !=(Object inA, Object inB)
		{
			return !(inA == inB);
		}

		public override bool Equals(object inOther)
		{
			if (inOther == null)
			{
				return IsNull(this);
			}
			return inOther is Object other && this == other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		private static bool IsNull(Object inObject)
		{
			return ReferenceEquals(inObject, null) || inObject._destroyed;
		}

		/// <summary>
		/// Destroys the object at the end of the frame (or after inSeconds of game time).
		/// </summary>
		public static void Destroy(Object inObject, float inSeconds = 0f)
		{
			if (!IsNull(inObject))
			{
				EngineLoop.ScheduleDestroy(inObject, inSeconds);
			}
		}

		public static void DestroyImmediate(Object inObject)
		{
			if (!IsNull(inObject))
			{
				EngineLoop.DestroyNow(inObject);
			}
		}

		/// <summary>
		/// Nothing is unloaded here, so there is nothing to keep.
		/// </summary>
		public static void DontDestroyOnLoad(Object inTarget)
		{
		}

		public static T Instantiate<T>(T inOriginal) where T : Object
		{
			return (T)Cloner.Instantiate(inOriginal, null, false);
		}

		public static T Instantiate<T>(T inOriginal, Transform inParent) where T : Object
		{
			return (T)Cloner.Instantiate(inOriginal, inParent, false);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		/// <summary>
		/// The first component of that type on an active object in the scene.
		/// </summary>
		public static Object FindObjectOfType(Type inType)
		{
			foreach (GameObject gameObject in EngineLoop.LiveObjects())
			{
				if (!gameObject.activeInHierarchy)
				{
					continue;
				}
				if (inType.IsInstanceOfType(gameObject))
				{
					return gameObject;
				}
				foreach (Component component in gameObject._components)
				{
					if (inType.IsInstanceOfType(component))
					{
						return component;
					}
				}
			}
			return null;
		}

		internal Object ShallowCopy()
		{
			return (Object)MemberwiseClone();
		}
	}
}
