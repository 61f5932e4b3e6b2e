// Stand-in for UnityEngine.Networking.DownloadHandler: the downloaded body of a web request.
namespace UnityEngine.Networking
{
	public partial class DownloadHandler
	{
		internal byte[] _data;

		public byte[] data
		{
			get { return _data; }
		}
	}
}
