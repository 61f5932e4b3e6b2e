using System;

/// <summary>
/// Where the game's servers are. The CDN root comes from the GAME_CDN_URL setting.
/// </summary>
public class ServerInterfaceClass
{
	public const string DEFAULT_CDN_URL = "http://127.0.0.1:8765/";

	/// <summary>How a message reaches the server: sent at once, or queued to go later.</summary>
	public enum DeliveryType
	{
		IMMEDIATE,
		QUEUED,
	}

	/// <summary>The CDN root address, ending with "/".</summary>
	public static string RootCDN_URL
	{
		get
		{
			string url = Environment.GetEnvironmentVariable("GAME_CDN_URL");
			return string.IsNullOrEmpty(url) ? DEFAULT_CDN_URL : url;
		}
	}
}
