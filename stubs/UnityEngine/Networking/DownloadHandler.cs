// Stand-in for UnityEngine.Networking.DownloadHandler: the downloaded body of a web request.
using System.Text;

namespace UnityEngine.Networking
{
	public partial class DownloadHandler
	{
		internal byte[] _data;

		public byte[] data
		{
			get { return _data; }
		}

		/// <summary>
		/// The body as UTF-8 text.
		/// </summary>
		public string text
		{
			get { return _data == null ? null : Encoding.UTF8.GetString(_data); }
		}
	}
}
