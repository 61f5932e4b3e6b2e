// Stand-in for the game's prefab assets (scenes and prefabs are not written): builds a blank prefab for a component type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	/// <summary>
	/// A prefab asset (not in the scene, no lifecycle calls): a GameObject carrying the component. Each null serialized
	/// field ([SerializeField] or public) of GameObject, Transform or component type gets a child object named after
	/// the field carrying that type, filled the same way; list and array fields of such types get BlankEntries entries.
	/// A component type already built on the path from the root is left null.
	/// </summary>
	public static partial class BlankPrefab
	{
		public const int BlankEntries = 16;

		public static GameObject Make(Type inComponentType)
		{
			GameObject prefab = new GameObject(inComponentType.Name, false);
			Fill(prefab.AddComponent(inComponentType), new HashSet<Type> { inComponentType });
			return prefab;
		}

		public static T Make<T>() where T : Component
		{
			return Make(typeof(T)).GetComponent<T>();
		}

		private static void Fill(Component inComponent, HashSet<Type> inPath)
		{
			GameObject owner = inComponent.gameObject;
			for (Type type = inComponent.GetType(); type != null && type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false) || !(field.IsPublic || field.IsDefined(typeof(SerializeField), true)))
					{
						continue;
					}
					FillField(inComponent, field, owner, inPath);
				}
			}
			FillEngineParts(inComponent, owner);
		}

		private static void FillField(Component inComponent, FieldInfo inField, GameObject inOwner, HashSet<Type> inPath)
		{
			Type fieldType = inField.FieldType;
			object value = inField.GetValue(inComponent);
			if (IsReferenceType(fieldType))
			{
				if (value == null || (value is Object engineObject && !engineObject))
				{
					inField.SetValue(inComponent, MakePart(inOwner, inField.Name, fieldType, inPath));
				}
			}
			else if (fieldType.IsArray && IsReferenceType(fieldType.GetElementType()))
			{
				if (value == null || ((Array)value).Length == 0)
				{
					Array entries = Array.CreateInstance(fieldType.GetElementType(), BlankEntries);
					for (int i = 0; i < BlankEntries; i++)
					{
						entries.SetValue(MakePart(inOwner, inField.Name + "_" + i, fieldType.GetElementType(), inPath), i);
					}
					inField.SetValue(inComponent, entries);
				}
			}
			else if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>) && IsReferenceType(fieldType.GetGenericArguments()[0]))
			{
				if (value == null || ((IList)value).Count == 0)
				{
					IList entries = (IList)Activator.CreateInstance(fieldType);
					for (int i = 0; i < BlankEntries; i++)
					{
						entries.Add(MakePart(inOwner, inField.Name + "_" + i, fieldType.GetGenericArguments()[0], inPath));
					}
					inField.SetValue(inComponent, entries);
				}
			}
			else if (fieldType == typeof(string) && value == null)
			{
				// Unity gives serialized strings "" rather than null.
				inField.SetValue(inComponent, "");
			}
		}

		private static bool IsReferenceType(Type inType)
		{
			return inType == typeof(GameObject) || typeof(Component).IsAssignableFrom(inType);
		}

		/// <summary>
		/// A child object named inName carrying inType (GameObject, Transform or component), or null.
		/// </summary>
		private static object MakePart(GameObject inOwner, string inName, Type inType, HashSet<Type> inPath)
		{
			bool isComponent = inType != typeof(GameObject) && !typeof(Transform).IsAssignableFrom(inType);
			if (isComponent && (inType.IsAbstract || inPath.Contains(inType)))
			{
				return null;
			}
			GameObject child = new GameObject(inName, false);
			child.transform.Attach(inOwner.transform);
			if (inType == typeof(GameObject))
			{
				return child;
			}
			if (!isComponent)
			{
				return child.transform;
			}
			Component component = child.AddComponent(inType);
			HashSet<Type> path = new HashSet<Type>(inPath) { inType };
			Fill(component, path);
			return component;
		}

		/// <summary>
		/// What an engine UI component needs in a scene: a ScrollRect's content, an InputField's placeholder.
		/// </summary>
		private static void FillEngineParts(Component inComponent, GameObject inOwner)
		{
			if (inComponent is ScrollRect scrollRect && scrollRect.content == null)
			{
				GameObject content = new GameObject("Content", false);
				content.transform.Attach(inOwner.transform);
				scrollRect.content = (RectTransform)content.transform;
			}
			if (inComponent is InputField inputField && inputField.placeholder == null)
			{
				GameObject placeholder = new GameObject("Placeholder", false);
				placeholder.transform.Attach(inOwner.transform);
				inputField.placeholder = placeholder.AddComponent<Text>();
			}
		}
	}
}
