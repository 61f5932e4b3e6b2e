// Stand-in addition for the game's prefab assets: a prefab part (a screen's item prefab) given its component.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class BlankPrefab
	{
		/// <summary>
		/// Adds inComponentType to inObject and fills its serialized fields as Make does.
		/// </summary>
		public static Component AddTo(GameObject inObject, Type inComponentType)
		{
			Component component = inObject.AddComponent(inComponentType);
			Fill(component, new HashSet<Type> { inComponentType });
			return component;
		}
	}
}
