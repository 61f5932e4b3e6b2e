// Stand-in for UnityEngine.PlayerPrefs: small typed settings kept in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Read from the file at first use (and again after EngineLoop.Reset or when the data path changes);
	/// every change is written to the file at once.
	/// </summary>
	public partial class PlayerPrefs
	{
		private sealed class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		private static Store _store;
		private static string _loadedPath;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
		}

		private static Store Data
		{
			get
			{
				string path = FilePath;
				if (_store == null || _loadedPath != path)
				{
					_store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
					_loadedPath = path;
				}
				return _store;
			}
		}

		internal static void Unload()
		{
			_store = null;
		}

		public static bool HasKey(string inKey)
		{
			Store data = Data;
			return data.Ints.ContainsKey(inKey) || data.Strings.ContainsKey(inKey);
		}

		public static int GetInt(string inKey, int inDefaultValue = 0)
		{
			return Data.Ints.TryGetValue(inKey, out int value) ? value : inDefaultValue;
		}

		public static string GetString(string inKey, string inDefaultValue = "")
		{
			return Data.Strings.TryGetValue(inKey, out string value) ? value : inDefaultValue;
		}

		public static void SetInt(string inKey, int inValue)
		{
			Remove(inKey);
			Data.Ints[inKey] = inValue;
			Save();
		}

		public static void SetString(string inKey, string inValue)
		{
			Remove(inKey);
			Data.Strings[inKey] = inValue;
			Save();
		}

		public static void DeleteKey(string inKey)
		{
			Remove(inKey);
			Save();
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
		}

		private static void Remove(string inKey)
		{
			Store data = Data;
			data.Ints.Remove(inKey);
			data.Strings.Remove(inKey);
		}
	}
}
