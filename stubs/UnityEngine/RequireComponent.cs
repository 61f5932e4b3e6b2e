// Stand-in for UnityEngine.RequireComponent: AddComponent adds the required components first.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed partial class RequireComponent : System.Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type inRequiredComponent)
		{
			m_Type0 = inRequiredComponent;
		}
	}
}
