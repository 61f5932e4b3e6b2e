// Stand-in for UnityEngine.RequireComponent: AddComponent adds the required components first.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed partial class RequireComponent : System.Attribute
	{
		public Type m_Type0;
		public Type m_Type1;
		public Type m_Type2;

		public RequireComponent(Type inRequiredComponent)
		{
			m_Type0 = inRequiredComponent;
		}

		public RequireComponent(Type inRequiredComponent, Type inRequiredComponent2)
		{
			m_Type0 = inRequiredComponent;
			m_Type1 = inRequiredComponent2;
		}

		public RequireComponent(Type inRequiredComponent, Type inRequiredComponent2, Type inRequiredComponent3)
		{
			m_Type0 = inRequiredComponent;
			m_Type1 = inRequiredComponent2;
			m_Type2 = inRequiredComponent3;
		}
	}
}
