// Stand-in for UnityEngine.Animator: takes triggers; nothing is animated.
namespace UnityEngine
{
	public partial class Animator : Behaviour
	{
		/// <summary>
		/// A fixed 32-bit hash of the name (FNV-1a), the same in every run.
		/// </summary>
		public static int StringToHash(string inName)
		{
			uint hash = 2166136261;
			foreach (char c in inName)
			{
				hash = (hash ^ c) * 16777619;
			}
			return (int)hash;
		}

		public void SetTrigger(int inId)
		{
		}
	}
}
