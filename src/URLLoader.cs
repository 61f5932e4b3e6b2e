using System;
using System.Collections;
using System.Diagnostics;
using UnityEngine.Networking;

/// <summary>
/// A GET request with a timeout per attempt, retries up to the attempt count and an overall
/// timeout. A coroutine yields WaitForRequest(); then www holds the answered request, or is null
/// and LastError says why. Timeouts are in real seconds, as network timeouts are.
/// </summary>
public class URLLoader
{
	string _url;
	int _maxAttempts;
	float _secondsPerAttemptTimeout;
	float _secondsTotalTimeout;
	bool _logErrors;

	public UnityWebRequest www { get; private set; }
	public string LastError { get; private set; }

	/// <summary>
	/// inSecondsTotalTimeout below zero means no overall limit. inOnComplete is not used (the cache
	/// loader passes null and waits on WaitForRequest); inLogErrors writes failed attempts to the log.
	/// </summary>
	public static URLLoader Make(string inUrl, int inMaxAttempts, float inSecondsPerAttemptTimeout, float inSecondsTotalTimeout, Action<URLLoader> inOnComplete, bool inLogErrors)
	{
		URLLoader loader = new URLLoader();
		loader._url = inUrl;
		loader._maxAttempts = inMaxAttempts;
		loader._secondsPerAttemptTimeout = inSecondsPerAttemptTimeout;
		loader._secondsTotalTimeout = inSecondsTotalTimeout;
		loader._logErrors = inLogErrors;
		return loader;
	}

	public IEnumerator WaitForRequest()
	{
		www = null;
		Stopwatch total = Stopwatch.StartNew();
		int attempt = 0;
		do
		{
			attempt++;
			UnityWebRequest request = UnityWebRequest.Get(_url);
			request.SendWebRequest();
			Stopwatch perAttempt = Stopwatch.StartNew();
			while (!request.isDone && perAttempt.Elapsed.TotalSeconds < _secondsPerAttemptTimeout && !IsTotalTimeUp(total))
			{
				yield return null;
			}

			if (!request.isDone)
			{
				request.Abort();
				LastError = "Timed out after " + perAttempt.Elapsed.TotalSeconds.ToString("F1") + " s: " + _url;
			}
			else if (!string.IsNullOrEmpty(request.error) || request.responseCode >= 400)
			{
				LastError = "Attempt failed (" + request.responseCode + " " + request.error + "): " + _url;
			}
			else
			{
				www = request;
				LastError = null;
				break;
			}

			if (_logErrors)
			{
				UnityEngine.Debug.LogWarning("URLLoader attempt " + attempt + "/" + _maxAttempts + ": " + LastError);
			}
		}
		while (attempt < _maxAttempts && !IsTotalTimeUp(total));
	}

	bool IsTotalTimeUp(Stopwatch inTotal)
	{
		return _secondsTotalTimeout >= 0 && inTotal.Elapsed.TotalSeconds >= _secondsTotalTimeout;
	}
}
