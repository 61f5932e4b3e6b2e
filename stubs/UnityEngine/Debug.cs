// Stand-in for UnityEngine.Debug: log lines go to the console's error stream.
using System;

namespace UnityEngine
{
	public partial class Debug
	{
		public static void Log(object inMessage)
		{
			Console.Error.WriteLine(inMessage);
		}

		public static void LogWarning(object inMessage)
		{
			Console.Error.WriteLine("Warning: " + inMessage);
		}

		public static void LogError(object inMessage)
		{
			Console.Error.WriteLine("Error: " + inMessage);
		}

		public static void LogException(Exception inException)
		{
			Console.Error.WriteLine("Exception: " + inException);
		}
	}
}
