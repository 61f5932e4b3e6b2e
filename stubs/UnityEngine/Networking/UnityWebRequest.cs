// Stand-in for UnityEngine.Networking.UnityWebRequest: a real HTTP GET through one shared HttpClient.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	/// <summary>
	/// The request runs as a Task; the frame loop (code polling isDone) sees it end.
	/// </summary>
	public partial class UnityWebRequest
	{
		private static readonly HttpClient _client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

		private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
		private readonly string _url;
		private volatile bool _isDone;

		public DownloadHandler downloadHandler { get; } = new DownloadHandler();
		public long responseCode { get; private set; }
		public string error { get; private set; }

		public bool isDone
		{
			get { return _isDone; }
		}

		private UnityWebRequest(string inUrl)
		{
			_url = inUrl;
		}

		public static UnityWebRequest Get(string inUrl)
		{
			return new UnityWebRequest(inUrl);
		}

		/// <summary>
		/// Returns nothing, unlike Unity, whose SendWebRequest returns a
		/// UnityWebRequestAsyncOperation; here the GET runs as a thread-pool task, so callers can
		/// learn that it ended only by polling isDone.
		/// </summary>
		public void SendWebRequest()
		{
			Task.Run(Download);
		}

		private async Task Download()
		{
			try
			{
				using (HttpResponseMessage response = await _client.GetAsync(_url, _cancel.Token))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync(_cancel.Token);
					downloadHandler._data = body;
					responseCode = (long)response.StatusCode;
					if (responseCode >= 400)
					{
						error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (OperationCanceledException)
			{
				error = "Request aborted";
			}
			catch (Exception e) when (e is HttpRequestException || e is InvalidOperationException || e is UriFormatException)
			{
				error = "Cannot connect to destination host";
			}
			_isDone = true;
		}

		public void Abort()
		{
			_cancel.Cancel();
		}
	}
}
