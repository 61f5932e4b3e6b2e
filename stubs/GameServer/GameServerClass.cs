// Stands in for the game's server: it answers the game's calls in process, from the player's data file (GAME_PLAYER_DATA).
using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The game server stand-in. Answers come on a later frame, and never while offline. This part
/// holds the player's data and answers the start's calls (the cache table, the player's data).
/// </summary>
public partial class GameServerClass : MonoBehaviour
{
	public static GameServerClass Obj { get; private set; }

	/// <summary>
	/// False: requests get no answer, as on a phone with no connection.
	/// </summary>
	public bool Online = true;
	public JSONClass PlayerData;

	/// <summary>
	/// The project's stubs folder, found upwards from the current folder, the program's folder or
	/// the folder this file was built from.
	/// </summary>
	public static string StubsFolder
	{
		get
		{
			foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory, BuiltFromFolder() })
			{
				for (DirectoryInfo folder = new DirectoryInfo(start); folder != null; folder = folder.Parent)
				{
					if (Directory.Exists(Path.Combine(folder.FullName, "stubs", "GameServer")))
					{
						return Path.Combine(folder.FullName, "stubs");
					}
				}
			}
			throw new DirectoryNotFoundException("stubs/GameServer not found above " + Directory.GetCurrentDirectory());
		}
	}

	private static string BuiltFromFolder([CallerFilePath] string inPath = "")
	{
		return Path.GetDirectoryName(inPath);
	}

	private void Awake()
	{
		Obj = this;
		string playerDataFile = Environment.GetEnvironmentVariable("GAME_PLAYER_DATA");
		if (string.IsNullOrEmpty(playerDataFile))
		{
			playerDataFile = Path.Combine(StubsFolder, "GameServer", "player.json");
		}
		PlayerData = JSONNode.Parse(File.ReadAllText(playerDataFile)).AsObject;
	}

	/// <summary>
	/// Delivers the answer on a later frame, unless offline.
	/// </summary>
	protected void Answer(Action<JSONNode> inOnAnswer, JSONNode inAnswer)
	{
		if (Online)
		{
			StartCoroutine(AnswerLater(inOnAnswer, inAnswer));
		}
	}

	private IEnumerator AnswerLater(Action<JSONNode> inOnAnswer, JSONNode inAnswer)
	{
		yield return null;
		inOnAnswer(inAnswer);
	}

	/// <summary>
	/// A copy, so the game never holds the server's own data.
	/// </summary>
	private static JSONNode Copy(JSONNode inNode)
	{
		return JSONNode.Parse(inNode.ToString());
	}

	/// <summary>
	/// Answers the content table: clientVersions (version -> androidPlatform / allPlatforms -> file name ->
	/// {hashValue, path}) and cacheExpiryInDays.
	/// </summary>
	public void GetCacheTable(Action<JSONNode> inOnAnswer)
	{
		Answer(inOnAnswer, JSONNode.Parse(File.ReadAllText(Path.Combine(StubsFolder, "GameServer", "cachetable.json"))));
	}

	/// <summary>
	/// Answers {"serverTime": unix seconds now, "player": the player's data}.
	/// </summary>
	public void GetPlayerData(Action<JSONNode> inOnAnswer)
	{
		JSONClass answer = new JSONClass();
		answer.Add("serverTime", (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
		answer.Add("player", Copy(PlayerData));
		Answer(inOnAnswer, answer);
	}
}
