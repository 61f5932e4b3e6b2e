using System;

/// <summary>
/// Where the game's servers are. The CDN root comes from the GAME_CDN_URL setting.
/// </summary>
public class ServerInterfaceClass
{
	private const string DEFAULT_CDN_URL = "http://127.0.0.1:8765/";

	/// <summary>How a message reaches the server (the pond session names the type; no value is used).</summary>
	public enum DeliveryType
	{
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
