// Stand-in for UnityEngine.Networking.UnityWebRequest: a real HTTP GET through one shared HttpClient.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	/// <summary>
	/// The request runs as a Task; the frame loop (a coroutine yielding the operation, or code polling isDone) sees it end.
	/// </summary>
	public partial class UnityWebRequest : IDisposable
	{
		public enum Result
		{
			InProgress,
			Success,
			ConnectionError,
			ProtocolError,
			DataProcessingError,
		}

		private static readonly HttpClient _client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

		private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
		private volatile bool _isDone;
		private bool _aborted;

		public string url { get; set; }
		public string method { get; set; } = "GET";

		/// <summary>
		/// Seconds; 0 means no timeout.
		/// </summary>
		public int timeout { get; set; }

		public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
		public long responseCode { get; private set; }
		public string error { get; private set; }
		public Result result { get; private set; } = Result.InProgress;

		public bool isDone
		{
			get { return _isDone; }
		}

		public bool isNetworkError
		{
			get { return result == Result.ConnectionError; }
		}

		public bool isHttpError
		{
			get { return result == Result.ProtocolError; }
		}

		public UnityWebRequest(string inUrl)
		{
			url = inUrl;
		}

		public static UnityWebRequest Get(string inUrl)
		{
			return new UnityWebRequest(inUrl);
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (timeout > 0)
			{
				_cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
			}
			Task.Run(Download);
			return new UnityWebRequestAsyncOperation { webRequest = this };
		}

		private async Task Download()
		{
			try
			{
				using (HttpResponseMessage response = await _client.GetAsync(url, _cancel.Token))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync(_cancel.Token);
					downloadHandler._data = body;
					responseCode = (long)response.StatusCode;
					if (responseCode >= 400)
					{
						error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
						result = Result.ProtocolError;
					}
					else
					{
						result = Result.Success;
					}
				}
			}
			catch (OperationCanceledException)
			{
				error = _aborted ? "Request aborted" : "Request timeout";
				result = Result.ConnectionError;
			}
			catch (Exception e) when (e is HttpRequestException || e is InvalidOperationException || e is UriFormatException)
			{
				error = "Cannot connect to destination host";
				result = Result.ConnectionError;
			}
			_isDone = true;
		}

		public void Abort()
		{
			_aborted = true;
			_cancel.Cancel();
		}

		/// <summary>
		/// A request still running is aborted.
		/// </summary>
		public void Dispose()
		{
			if (!_isDone)
			{
				Abort();
			}
		}
	}
}
