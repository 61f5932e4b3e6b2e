// Stand-in for UnityEngine.Networking.UnityWebRequestAsyncOperation: what SendWebRequest returns; done with its request.
namespace UnityEngine.Networking
{
	public partial class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }

		public override bool isDone
		{
			get { return webRequest.isDone; }
		}
	}
}
