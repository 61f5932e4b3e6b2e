/*
 * Checks what a fresh start loads and how pond sessions record play, against the sample player
 * data the test game serves. StartTests and StartInFrenchTests each start a game and check the
 * loaded profile, content, cache and chosen language. PondSessionTests build PondSessionClass
 * objects by hand on a started game. They read back the JSON body, found under the class-name key,
 * to check food counts, actions, gem hints and a round trip through fromJSON.
 */
using System;
using System.Collections.Generic;
using System.IO;
using lib.locale;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheGameLoadsThePlayersDataAndContentAndShowsTheMainMenu()
	{
		GameController game = TestGame.Start();

		Assert.True(game.GetScreen<ScreenMainMenuClass>().gameObject.activeInHierarchy);
		// p1000, the three fish and the eight decorations are the sample data's expected values.
		Assert.Equal("p1000", GameClass.Obj.GameData.PlayerProfile.Uid);
		Assert.Equal(3, GameClass.Obj.GameData.FishList.Count);
		Assert.Equal(8, GameClass.Obj.ZenPondDecorationData.Count);
		Assert.Equal("Stone Bridge", GameClass.Obj.ZenPondDecorationData[106]["name"].Value);
		// After loading, the decoration data file is kept in the cache.
		Assert.True(NORRATRACache.IsFileCached(GameController.DECORATION_DATA_FILE));
	}
}

public class StartInFrenchTests
{
	[Fact]
	public void WithTheDeviceInFrenchTheFrenchFileIsFetchedAndUsed()
	{
		// LC_ALL is cleared before LANG is set, so the start sees French from LANG alone.
		Environment.SetEnvironmentVariable("LC_ALL", null);
		Environment.SetEnvironmentVariable("LANG", "fr_FR.UTF-8");
		TestGame.Start();

		Assert.Equal("fr", Loc.Language);
		Assert.True(NORRATRACache.IsFileCached("Carpe_fr.xml"));
		Assert.Equal("Activé", Loc.T("On", "IDS_ON"));
	}
}

public class PondSessionTests
{
	/// <summary>
	/// The session's JSON body: {"class PondSessionClass": {...}}.
	/// </summary>
	private static JSONNode Body(PondSessionClass inSession)
	{
		return JSONNode.Parse(inSession.toJSON())["class PondSessionClass"];
	}

	private static string HintText()
	{
		// The header's first Text, hidden ones included, carries the gem hint as found/needed, or
		// empty when gems don't count.
		return PondClass.Obj.Header.GetComponentInChildren<Text>(true).text;
	}

	[Fact]
	public void AFeedingSessionRecordsFoodGemsAndActions()
	{
		TestGame.Start();
		GeneticsClass fish = GameClass.Obj.GameData.FishList[0];
		EngineLoop.RunFor(2f);

		string fishAtStart = fish.ToFullString();
		PondSessionClass session = new PondSessionClass(fish);
		// Eating type 1 twice and type 5 once is stored as counts per type in first-eaten order:
		// two of type 1, then one of type 5.
		session.Eat(1);
		session.Eat(5);
		session.Eat(1);
		int treasureTime = GameClass.Obj.ServerTimeNow;
		// The action is OPEN_TREASURE| followed by the three numbers and the server time, joined
		// with ^.
		session.OpenTreasure(7, 1234, 2);
		// About 1.5 s pass between start and stop, and end minus start falls between 1400 and
		// 1600, so both are in milliseconds.
		EngineLoop.RunFor(1.5f);
		session.Stop();

		// After three foods the hint reads 3/3 and the session counts as completed.
		Assert.Equal("3/3", HintText());
		Assert.True(session.IsCompleted);
		JSONNode body = Body(session);
		Assert.Equal(GameClass.Obj.ServerTimeAtGameStart, body["clientStart"].AsInt);
		Assert.InRange(body["end"].AsInt - body["start"].AsInt, 1400, 1600);
		Assert.Equal("[{\"Count\":2,\"Type\":1},{\"Count\":1,\"Type\":5}]", body["food"].ToString());
		Assert.Equal("OPEN_TREASURE|7^1234^2^" + treasureTime, body["actions"][0].Value);
		Assert.Equal(fishAtStart, body["fish"].Value);
		Assert.True(body["countTowardsPortal"].AsBool);
		Assert.InRange(body["aBoost"].AsInt, 1, 87);
		Assert.Equal(0, body["sBoost"].AsInt);
		// fromJSON on the same text must give back each listed field unchanged; the two boosts are
		// not compared.
		JSONNode parsed = Body(session.fromJSON(session.toJSON()));
		foreach (string key in new[] { "clientStart", "start", "end", "food", "actions", "fish", "countTowardsPortal" })
		{
			Assert.Equal(body[key].ToString(), parsed[key].ToString());
		}
	}

	[Fact]
	public void RepeatedCraftsMergeIntoTheLastActionOnly()
	{
		TestGame.Start();
		PondSessionClass session = new PondSessionClass(null);
		// Identical CRAFT actions merge into the last one with a ^count, so three give CRAFT|4^3.
		// After FEED|2, nothing merges: the repeated FEED|2 stays twice, and CRAFT|4, CRAFT|41,
		// CRAFT|4 differ from their neighbours.
		session.AddAction("CRAFT|4");
		session.AddAction("CRAFT|4");
		session.AddAction("CRAFT|4");
		session.AddAction("FEED|2");
		session.AddAction("FEED|2");
		session.AddAction("CRAFT|4");
		session.AddAction("CRAFT|41");
		session.AddAction("CRAFT|4");

		string[] expected = { "CRAFT|4^3", "FEED|2", "FEED|2", "CRAFT|4", "CRAFT|41", "CRAFT|4" };
		JSONNode actions = Body(session)["actions"];
		Assert.Equal(expected.Length, actions.Count);
		for (int i = 0; i < expected.Length; i++)
		{
			Assert.Equal(expected[i], actions[i].Value);
		}
	}

	[Fact]
	public void ASecondTreasureIsReportedAndNotAdded()
	{
		TestGame.Start();
		PondSessionClass session = new PondSessionClass(null);
		string log = TestGame.LogOf(() =>
		{
			// The second OPEN_TREASURE is dropped and logged to the error stream, which LogOf
			// captures.
			session.OpenTreasure(1, 11, 0);
			session.OpenTreasure(2, 22, 0);
		});

		Assert.Equal(1, Body(session)["actions"].Count);
		Assert.StartsWith("OPEN_TREASURE|1^11^0^", Body(session)["actions"][0].Value);
		Assert.Contains("more than one OPEN_TREASURE", log);
	}

	[Fact]
	public void GemsAreCountedOnlyWhileTheFishsPortalIsClosed()
	{
		TestGame.Start();
		List<GeneticsClass> fishes = GameClass.Obj.GameData.FishList;
		// Fish 1's portal is open, so eating shows no hint and the session does not count towards
		// the portal.
		Assert.True(fishes[1].Gems.PortalOpened);
		PondSessionClass openSession = new PondSessionClass(fishes[1]);
		openSession.Eat(1);
		Assert.Equal(string.Empty, HintText());
		Assert.False(Body(openSession)["countTowardsPortal"].AsBool);

		// Fish 0's portal is closed: type 2 shows 1/2, type 4 adds nothing, and the fish's own
		// string records 2:1/2.
		PondSessionClass closedSession = new PondSessionClass(fishes[0]);
		closedSession.Eat(2);
		Assert.Equal("1/2", HintText());
		closedSession.Eat(4);
		Assert.Equal("1/2", HintText());
		Assert.Contains("2:1/2", fishes[0].ToFullString());
	}

	[Fact]
	public void AListOfSessionsIsAJSONArrayOfTheirBodies()
	{
		TestGame.Start();
		// An empty list gives [], and two sessions give their bodies joined by a comma, in list
		// order.
		Assert.Equal("[]", PondSessionClass.toJSON(new List<PondSessionClass>()));

		PondSessionClass first = new PondSessionClass(null);
		PondSessionClass second = new PondSessionClass(GameClass.Obj.GameData.FishList[2]);
		second.Eat(3);
		Assert.Equal("[" + first.toJSON() + "," + second.toJSON() + "]", PondSessionClass.toJSON(new List<PondSessionClass> { first, second }));
		Assert.Equal(2, JSONNode.Parse(PondSessionClass.toJSON(new List<PondSessionClass> { first, second })).Count);
	}
}
