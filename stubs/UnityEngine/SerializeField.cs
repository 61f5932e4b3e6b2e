// Stand-in for UnityEngine.SerializeField: marks a private field as saved with the object (BlankPrefab fills such fields).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed partial class SerializeField : System.Attribute
	{
	}
}
