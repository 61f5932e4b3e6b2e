using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game as the player does, on a fresh data folder. Needs the CDN replacement on
/// 127.0.0.1:8765.
/// </summary>
public static class TestGame
{
	public static GameController Start()
	{
		string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
		EngineLoop.Reset();
		new GameObject("GameController").AddComponent<GameController>();
		Assert.True(EngineLoop.RunUntil(() => GameController.Obj.IsLoaded, 30f), "the game did not load (CDN replacement on 127.0.0.1:8765?)");
		return GameController.Obj;
	}
}
