// Stand-in for UnityEngine.Events.UnityEventBase: the base of UnityEvent and UnityEvent<T0>.
namespace UnityEngine.Events
{
	public abstract partial class UnityEventBase
	{
		/// <summary>
		/// A new event of the same type without listeners: as in Unity, listeners added by code are not copied
		/// with the object (Instantiate).
		/// </summary>
		internal abstract UnityEventBase Copy();
	}
}
