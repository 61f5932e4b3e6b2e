// Stand-in part of the engine: the deep copy behind Object.Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
	/// <summary>
	/// Copies a GameObject hierarchy with its components. Every instance field is copied shallowly, except that
	/// references to objects inside the copied hierarchy point to their copies, arrays and lists become new ones
	/// (elements remapped the same way), and UnityEvents are new events without the listeners
	/// added by code (Unity does not copy those).
	/// </summary>
	internal static class Cloner
	{
		private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

		public static Object Instantiate(Object inOriginal, Transform inParent, bool inWorldPositionStays)
		{
			if (inOriginal == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject originalObject = inOriginal as GameObject ?? (inOriginal as Component)?.gameObject;
			if (originalObject == null)
			{
				return inOriginal.ShallowCopy();
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(originalObject, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component)
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			copy._name = originalObject._name + "(Clone)";

			if (inParent != null)
			{
				Vector3 worldPosition = originalObject.transform.position;
				copy.transform.Attach(inParent);
				if (inWorldPositionStays)
				{
					copy.transform.position = worldPosition;
				}
			}
			if (inParent == null || inParent._gameObject._live)
			{
				EngineLoop.MakeLive(copy);
			}
			return map[inOriginal];
		}

		private static GameObject CopyTree(GameObject inOriginal, Dictionary<Object, Object> inMap)
		{
			GameObject copy = new GameObject(inOriginal._name, false);
			copy._activeSelf = inOriginal._activeSelf;
			inMap[inOriginal] = copy;
			inMap[inOriginal.transform] = copy.transform;
			foreach (Component component in inOriginal._components)
			{
				if (component is Transform)
				{
					continue;
				}
				Component componentCopy = Create(component.GetType());
				componentCopy._gameObject = copy;
				copy._components.Add(componentCopy);
				inMap[component] = componentCopy;
			}
			foreach (Transform child in inOriginal.transform._children)
			{
				CopyTree(child._gameObject, inMap).transform.Attach(copy.transform);
			}
			return copy;
		}

		private static Component Create(Type inType)
		{
			try
			{
				return (Component)Activator.CreateInstance(inType, true);
			}
			catch (MissingMethodException)
			{
				return (Component)RuntimeHelpers.GetUninitializedObject(inType);
			}
		}

		/// <summary>
		/// Every instance field is copied here, private and non-serialized ones included, and an
		/// object of a plain class ends up shared by the original and the copy. Unity copies only
		/// serialized fields and gives the copy its own instances of serializable classes, so a
		/// non-serialized field keeps its value here but is not carried over in Unity.
		/// </summary>
		private static void CopyFields(Object inSource, Object inTarget, Dictionary<Object, Object> inMap)
		{
			foreach (FieldInfo field in FieldsOf(inSource.GetType()))
			{
				field.SetValue(inTarget, CopyValue(field.GetValue(inSource), inMap));
			}
		}

		/// <summary>
		/// The instance fields of the type and its base classes, less the engine's own bookkeeping.
		/// </summary>
		private static FieldInfo[] FieldsOf(Type inType)
		{
			if (!_fields.TryGetValue(inType, out FieldInfo[] fields))
			{
				List<FieldInfo> found = new List<FieldInfo>();
				for (Type type = inType; type != typeof(Object); type = type.BaseType)
				{
					if (type == typeof(Component) || type == typeof(Transform))
					{
						if (type == typeof(Transform))
						{
							found.Add(type.GetField("_localPosition", BindingFlags.Instance | BindingFlags.NonPublic));
							found.Add(type.GetField("_localRotation", BindingFlags.Instance | BindingFlags.NonPublic));
							found.Add(type.GetField("_localScale", BindingFlags.Instance | BindingFlags.NonPublic));
						}
						continue;
					}
					found.AddRange(type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				}
				fields = found.ToArray();
				_fields[inType] = fields;
			}
			return fields;
		}

		private static object CopyValue(object inValue, Dictionary<Object, Object> inMap)
		{
			switch (inValue)
			{
				case null:
					return null;
				case Object engineObject:
					return inMap.TryGetValue(engineObject, out Object mapped) ? mapped : engineObject;
				case UnityEventBase unityEvent:
					return unityEvent.Copy();
				case Array array:
					Array newArray = (Array)array.Clone();
					if (!array.GetType().GetElementType().IsValueType)
					{
						for (int i = 0; i < newArray.Length; i++)
						{
							newArray.SetValue(CopyValue(newArray.GetValue(i), inMap), i);
						}
					}
					return newArray;
				case IList list when list.GetType().IsGenericType && list.GetType().GetGenericTypeDefinition() == typeof(List<>):
					IList newList = (IList)Activator.CreateInstance(list.GetType());
					foreach (object item in list)
					{
						newList.Add(CopyValue(item, inMap));
					}
					return newList;
				default:
					return inValue;
			}
		}
	}
}
