// Stand-in for UnityEngine.Application: where data is kept (setting GAME_DATA_PATH) and the network state.
using System;
using System.IO;

namespace UnityEngine
{
	public partial class Application
	{
		/// <summary>
		/// GAME_DATA_PATH, or &lt;system temp&gt;/game-data; the folder is created when missing.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Path.GetTempPath(), "game-data");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		/// <summary>
		/// Settable here so a test can take the phone offline; EngineLoop.Reset sets it back.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
	}
}
