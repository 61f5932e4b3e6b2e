// Stand-in for UnityEngine.AsyncOperation: a coroutine that yields it resumes once isDone.
namespace UnityEngine
{
	public partial class AsyncOperation : YieldInstruction
	{
		public virtual bool isDone
		{
			get { return true; }
		}

		public float progress
		{
			get { return isDone ? 1f : 0f; }
		}
	}
}
