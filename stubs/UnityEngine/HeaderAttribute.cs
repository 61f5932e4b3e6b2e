// Stand-in for UnityEngine.HeaderAttribute: an inspector heading; nothing to show here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public partial class HeaderAttribute : System.Attribute
	{
		public HeaderAttribute(string inHeader)
		{
		}
	}
}
