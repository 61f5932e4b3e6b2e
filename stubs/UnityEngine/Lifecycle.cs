// Stand-in part of the engine: finds and calls a component's lifecycle methods (Awake, OnEnable, Start, ...) by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal sealed class Lifecycle
	{
		private static readonly Dictionary<Type, Lifecycle> _cache = new Dictionary<Type, Lifecycle>();

		public MethodInfo Awake;
		public MethodInfo OnEnable;
		public MethodInfo Start;
		public MethodInfo Update;
		public MethodInfo LateUpdate;
		public MethodInfo OnDisable;
		public MethodInfo OnDestroy;

		public static Lifecycle Of(Component inComponent)
		{
			Type type = inComponent.GetType();
			if (!_cache.TryGetValue(type, out Lifecycle methods))
			{
				methods = new Lifecycle
				{
					Awake = Find(type, "Awake"),
					OnEnable = Find(type, "OnEnable"),
					Start = Find(type, "Start"),
					Update = Find(type, "Update"),
					LateUpdate = Find(type, "LateUpdate"),
					OnDisable = Find(type, "OnDisable"),
					OnDestroy = Find(type, "OnDestroy"),
				};
				_cache[type] = methods;
			}
			return methods;
		}

		/// <summary>
		/// The most derived parameterless instance method of that name, of any access.
		/// </summary>
		private static MethodInfo Find(Type inType, string inName)
		{
			for (Type type = inType; type != null && type != typeof(Component); type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == inName && method.GetParameters().Length == 0 && !method.IsGenericMethodDefinition)
					{
						return method;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the method; an exception is logged, as Unity does, and the loop goes on.
		/// A method returning IEnumerator (Start) is run as a coroutine.
		/// </summary>
		public static void Call(Component inComponent, MethodInfo inMethod)
		{
			if (inMethod == null)
			{
				return;
			}
			try
			{
				object result = inMethod.Invoke(inComponent, null);
				if (result is IEnumerator routine && inComponent is MonoBehaviour behaviour)
				{
					behaviour.StartCoroutine(routine);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
		}
	}
}
