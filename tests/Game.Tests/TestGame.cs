using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Starts the game as the player does, on a fresh data folder. Needs the CDN replacement on
/// 127.0.0.1:8765.
/// </summary>
public static class TestGame
{
	/// <summary>The start, on inDataPath when given.</summary>
	public static GameController Start(string inDataPath = null)
	{
		string dataPath = inDataPath ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
		EngineLoop.Reset();
		new GameObject("GameController").AddComponent<GameController>();
		Assert.True(EngineLoop.RunUntil(() => GameController.Obj.IsLoaded, 30f), "the game did not load (CDN replacement on 127.0.0.1:8765?)");
		return GameController.Obj;
	}

	public static ScreenNavigator Nav
	{
		get { return GameController.Obj.screenNavigator; }
	}

	/// <summary>The part at inPath under inRoot, else the first part (hidden ones too) named inPath.</summary>
	public static Transform Part(Component inRoot, string inPath)
	{
		return inRoot.transform.Find(inPath) ?? inRoot.GetComponentsInChildren<Transform>(true).First(t => t.name == inPath);
	}

	public static bool Shown(Component inRoot, string inPath)
	{
		return Part(inRoot, inPath).gameObject.activeInHierarchy;
	}

	public static string TextOf(Component inRoot, string inPath)
	{
		return Part(inRoot, inPath).GetComponent<Text>().text;
	}

	public static void Tap(Component inRoot, string inPath)
	{
		Part(inRoot, inPath).GetComponent<Button>().onClick.Invoke();
		EngineLoop.RunFor(1f);
	}

	public static void AnswerAlert(string inButton)
	{
		Tap(UnityEngine.Object.FindObjectOfType<AlertClass>(), inButton);
	}

	/// <summary>What the game logs while inAction runs (the log goes to the error stream).</summary>
	public static string LogOf(Action inAction)
	{
		TextWriter console = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try
		{
			inAction();
		}
		finally
		{
			Console.SetError(console);
		}
		return log.ToString();
	}
}
