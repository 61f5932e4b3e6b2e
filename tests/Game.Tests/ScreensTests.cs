/*
 * Drives the collection, awards, credits and dragon screens end to end on a freshly started test
 * game. Each test pushes a screen on the navigator, presses its buttons and toggles, and lets
 * EngineLoop advance simulated time so transitions and list filling finish. It then checks texts,
 * the navigator stack and player data. Part, Shown and TextOf come from TestGame through the
 * static import. They find a UI part by its path, or else by the first child of that name, hidden
 * ones included. Every press is followed by a fixed run of frames, so each assert sees the settled
 * state rather than one caught mid-transition.
 */
using static TestGame;
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The awards, koi patterns and colours (cloning), credits and dragon screens, from the start,
/// and the navigator, list and alert rules they rest on.
/// </summary>
public class ScreensTests
{
	/// <summary>
	/// Looked up afresh on every read with FindObjectOfType, so it is null while no alert is open
	/// and gives whichever alert is current after one replaces another; the clone tests rely on
	/// both.
	/// </summary>
	private static AlertClass Alert
	{
		get { return UnityEngine.Object.FindObjectOfType<AlertClass>(); }
	}

	/// <summary>
	/// Pushes the screen type and runs three seconds of frames, so its opening transition and rows
	/// are done before the navigator hands back the instance.
	/// </summary>
	private static T Open<T>() where T : ScreenPanelBaseClass
	{
		Nav.Push(typeof(T));
		EngineLoop.RunFor(3f);
		return Nav.GetScreen<T>();
	}

	/// <summary>
	/// Waits three seconds after the press, longer than TestGame.Tap's one second, so any screen
	/// the press pushes has finished opening before the caller asserts.
	/// </summary>
	private static void Press(Component inRoot, string inPath)
	{
		Part(inRoot, inPath).GetComponent<Button>().Press();
		EngineLoop.RunFor(3f);
	}

	/// <summary>
	/// The Toggle counterpart of Press, used for page dots and category filters.
	/// </summary>
	private static void Choose(Component inRoot, string inPath)
	{
		Part(inRoot, inPath).GetComponent<Toggle>().Press();
		EngineLoop.RunFor(3f);
	}

	/// <summary>The koi colours of pattern 1's common collection, opened from the patterns list.</summary>
	private static ScreenCollectionColoursClass OpenKoiColours()
	{
		TestGame.Start();
		// Item0 is the first row of the patterns list, pattern 1's common row, so pressing it
		// opens that collection's colours.
		Press(Open<ScreenCollectionPatternsClass>(), "_listCollection/Item0/_button");
		return Nav.GetScreen<ScreenCollectionColoursClass>();
	}

	/// <summary>The dragon carousel of pattern 2's common collection, scrolled to its collected page 8.</summary>
	private static ScreenDragonsColoursClass OpenDragonColoursAtCollectedPage()
	{
		TestGame.Start();
		// Item0 of the dragon patterns list is the common row of pattern 2.
		Press(Open<ScreenDragonsPatternsClass>(), "_listCollection/Item0/_button");
		ScreenDragonsColoursClass screen = Nav.GetScreen<ScreenDragonsColoursClass>();
		// On opening, the awaken button is hidden; after page dot 8 is chosen, the dragon tests
		// press it and share from that page.
		Assert.False(Shown(screen, "_awakenButton"));
		Choose(screen, "_pageToggleIndicator_8/_toggle");
		return screen;
	}

	[Fact]
	public void AwardsAreListedOneByOneAndTheButtonAsksGooglePlayGames()
	{
		TestGame.Start();
		// A new-award info panel is placed before the screen opens, so the test can check that
		// opening the screen clears it.
		UnityEngine.Object.Instantiate(BlankPrefab.Make(typeof(InfoPanelNewAchievementClass)), InfoPanelControllerClass.Obj.transform);
		Nav.Push(typeof(ScreenAchievementsClass));
		ScreenAchievementsClass screen = Nav.GetScreen<ScreenAchievementsClass>();
		// The rows are added one at a time, so the count read after 0.45 s lies between 1 and 5,
		// and after two more seconds all six are listed.
		EngineLoop.RunFor(0.45f);
		int listedEarly = screen.ListCollection.Count;
		EngineLoop.RunFor(2f);

		Assert.InRange(listedEarly, 1, 5);
		Assert.Equal(6, screen.ListCollection.Count);
		Assert.Equal("Awards", TextOf(screen, "_headerProperties"));
		Assert.Equal("Clones: Clone a koi. (unlocked)", TextOf(screen, "_listCollection/Item0/_label"));
		Assert.Equal("Well Connected: Have 10 friends in the game.", TextOf(screen, "_listCollection/Item1/_label"));
		// Opening the awards screen empties the recently unlocked list as well as the new-award
		// panels.
		Assert.Empty(GameClass.Obj.GameData.AchievementsRecentlyUnlocked);
		Assert.Empty(InfoPanelControllerClass.Obj.GetAllInfoPanelsOfType(typeof(InfoPanelNewAchievementClass)));

		// Only the change in the request counter is compared, so requests made earlier in the
		// process don't affect the result.
		int asked = GameServicesClass.ShowAchievementsRequests;
		screen.AchievementsButtonHandler();
		Assert.Equal(asked + 1, GameServicesClass.ShowAchievementsRequests);
	}

	[Fact]
	public void KoiPatternsShowACommonAndARareRowPerPatternAndKeepTheScrollPosition()
	{
		TestGame.Start();
		ScreenCollectionPatternsClass screen = Open<ScreenCollectionPatternsClass>();

		// Ten rows, two per pattern in common-then-rare order; Item9 is pattern 6's rare row,
		// complete at 16/16 and marked New!.
		Assert.Equal(10, screen.ListCollection.NumItemsWithData);
		Assert.Equal("Pattern 1 (Common) 5/16", TextOf(screen, "_listCollection/Item0/_label"));
		Assert.Equal("Pattern 1 (Rare) 0/16", TextOf(screen, "_listCollection/Item1/_label"));
		Assert.Equal("Pattern 6 (Rare) 16/16 New!", TextOf(screen, "_listCollection/Item9/_label"));

		// The scrollbar is moved to 0.3 before leaving, so the test can check that Back restores
		// that exact position.
		Scrollbar scrollbar = Part(screen, "_patternListScrollBar").GetComponent<Scrollbar>();
		scrollbar.value = 0.3f;
		Press(screen, "_listCollection/Item2/_button");
		Assert.False(screen.gameObject.activeSelf);
		Nav.Back();
		EngineLoop.RunFor(3f);
		Assert.True(screen.gameObject.activeSelf);
		Assert.Equal(0.3f, scrollbar.value);
	}

	[Fact]
	public void KoiColoursCloneIsBoughtAndTheInboxOpensWithTheStackRewritten()
	{
		ScreenCollectionColoursClass screen = OpenKoiColours();
		Assert.Equal("Pattern 1", TextOf(screen, "_headerProperties"));
		Assert.Equal(16, screen.ListCollection.NumItemsWithData);
		Assert.Equal("Colour 1-1: Koi collected", TextOf(screen, "_listCollection/Item0/_label"));
		Assert.Equal("Colour 1-4: Not collected", TextOf(screen, "_listCollection/Item3/_label"));

		// Item0 is a collected colour, so its clone button opens the confirm alert; the first Yes
		// buys the clone, taking ClonePrice(false) from the player's 450 essence and putting one
		// entry in the inbox.
		Press(screen, "_listCollection/Item0/_cloneButton");
		Assert.Equal("Clone common Koi", TextOf(Alert, "_title"));
		Assert.Equal("Clone this Koi?", TextOf(Alert, "_message"));
		Press(Alert, "YesButton");
		Assert.StartsWith("Your new koi will be delivered to your Inbox.", TextOf(Alert, "_message"));
		Assert.Equal(1, GameServerClass.Obj.PlayerData["inbox"].Count);
		Assert.Equal(450 - GameShopClass.ClonePrice(false), GameServerClass.Obj.PlayerData["essence"].AsInt);

		// The second Yes opens the inbox and removes the colours screen from the navigator stack,
		// so Back from the inbox lands on the main menu.
		Press(Alert, "YesButton");
		Assert.True(Nav.GetScreen<ScreenInboxClass>().gameObject.activeSelf);
		Assert.False(screen.gameObject.activeSelf);
		Assert.False(Nav.IsInStack(screen));
		Nav.Back();
		EngineLoop.RunFor(1f);
		Assert.True(Nav.GetScreen<ScreenMainMenuClass>().gameObject.activeSelf);
	}

	[Fact]
	public void CloneAsksAgainForAKoiAlreadyOwnedAndWithoutAnAnswerSaysThereIsNoConnection()
	{
		ScreenCollectionColoursClass screen = OpenKoiColours();
		// Item3 is not collected, so its clone button opens no alert at all.
		Press(screen, "_listCollection/Item3/_cloneButton");
		Assert.Null(Alert);

		// With the server offline, Item6 first asks again because that koi is already owned. After
		// Yes it shows the wait message, and after 8 s of frames it reports no connection, with
		// nothing added to the inbox.
		GameServerClass.Obj.Online = false;
		Press(screen, "_listCollection/Item6/_cloneButton");
		Assert.StartsWith("You already have a Koi of this pattern and colour", TextOf(Alert, "_message"));
		Press(Alert, "YesButton");
		Assert.Equal("Please wait...", TextOf(Alert, "_message"));
		EngineLoop.RunFor(8f);
		Assert.StartsWith("There is no connection to the Server at the moment.", TextOf(Alert, "_message"));
		Assert.Equal(0, GameServerClass.Obj.PlayerData["inbox"].Count);
	}

	[Fact]
	public void CreditsScrollUpFromTheStartEachTimeTheyAreShown()
	{
		TestGame.Start();
		ScreenCreditsClass screen = Open<ScreenCreditsClass>();
		Transform credits = Part(screen, "_creditsScrollText");
		Assert.Equal("Credits", TextOf(screen, "_headerProperties"));
		Assert.Contains("Founders", credits.GetComponent<Text>().text);
		// After three seconds the text has moved up, above y 0.
		Assert.True(credits.localPosition.y > 0f);

		Press(screen, "_backButton");
		// Pushing the screen again puts the text back at y 0 at once, before any frame runs, and
		// it then scrolls up again.
		Nav.Push(typeof(ScreenCreditsClass));
		Assert.Equal(0f, credits.localPosition.y);
		EngineLoop.RunFor(1f);
		Assert.True(credits.localPosition.y > 0f);
	}

	[Fact]
	public void DragonPatternsListTheAscendedCollectionsOrSayThereAreNoDragons()
	{
		TestGame.Start();
		// Recently completed marks are set in both the dragon and the koi lists before the screen
		// reads them; pattern 2's common row then shows New!.
		GameClass.Obj.GameData.DragonCollectionsRecentlyCompleted.Add(2);
		GameClass.Obj.GameData.CollectionsRecentlyCompleted.Add(3);
		ScreenDragonsPatternsClass screen = Open<ScreenDragonsPatternsClass>();
		Assert.Equal(2, screen.ListCollection.NumItemsWithData);
		Assert.Equal("Pattern 2 (Common) 1/16 New!", TextOf(screen, "_listCollection/Item0/_label"));
		Assert.Equal("Pattern 2 (Rare) 0/16", TextOf(screen, "_listCollection/Item1/_label"));
		Assert.False(Shown(screen, "_emptyListText"));

		Nav.Back();
		// Clearing DragonCollection[1] leaves no dragon collection to list, so reopening shows no
		// rows and the empty-list text instead.
		GameClass.Obj.GameData.DragonCollection[1] = 0u;
		screen = Open<ScreenDragonsPatternsClass>();
		Assert.Equal(0, screen.ListCollection.NumItemsWithData);
		Assert.True(Shown(screen, "_emptyListText"));
		Assert.StartsWith("You do not have any Dragons yet.", TextOf(screen, "_emptyListText"));
	}

	[Fact]
	public void DragonColoursPageDotScrollsToACollectedDragonToShareAndAwakenWithTheOnlyOrb()
	{
		ScreenDragonsColoursClass screen = OpenDragonColoursAtCollectedPage();
		// Sixteen pages in the carousel; after dot 8 is chosen, only that dot's toggle is on.
		Assert.Equal(16, screen.ListCollection.Count);
		Assert.True(Part(screen, "_pageToggleIndicator_8/_toggle").GetComponent<Toggle>().isOn);
		Assert.False(Part(screen, "_pageToggleIndicator_0/_toggle").GetComponent<Toggle>().isOn);
		Assert.True(Shown(screen, "_shareButton"));

		Press(screen, "_shareButton");
		Assert.Equal("dragon 1 2 0 ScreenDragonColours", ZKNativeShare.Obj.Requests.Last());

		// Awakening with the only orb opens the pond cutscene for this dragon and leaves zero
		// awakens both locally and on the server. A second awaken then gets the not-enough-orbs
		// alert, and the pond stays closed.
		Press(screen, "_awakenButton");
		ScreenDragonPondClass pond = Nav.GetScreen<ScreenDragonPondClass>();
		Assert.True(pond.gameObject.activeSelf);
		Assert.EndsWith("Pattern 2 3-1", TextOf(pond, "_cutsceneText"));
		Assert.Equal(0, GameClass.Obj.GameData.Awakens);
		Assert.Equal(0, GameServerClass.Obj.PlayerData["awakens"].AsInt);

		Nav.Back();
		Choose(screen, "_pageToggleIndicator_8/_toggle");
		Press(screen, "_awakenButton");
		Assert.Equal("You need more Awaken Orbs", TextOf(Alert, "_title"));
		Assert.False(pond.gameObject.activeSelf);
	}

	[Fact]
	public void DragonColoursFlickTurnsToTheNextAndThePreviousPage()
	{
		ScreenDragonsColoursClass screen = OpenDragonColoursAtCollectedPage();
		// The colours screen runs with a drag threshold of 1 pixel, and after Back it is 10 again,
		// as the last assert checks.
		Assert.Equal(1, EventSystem.current.pixelDragThreshold);
		EventSystem.current.pointerTarget = Part(screen, "_listScrollRect").gameObject;
		Vector3 middle = new Vector3(540, 960, 0);
		// A 300-pixel drag to the left in 10 steps over the scroll rect turns to page 9, and the
		// same drag to the right returns to page 8.
		EngineLoop.RunDrag(middle, middle + new Vector3(-300, 0, 0), 10);
		EngineLoop.RunFor(2f);
		Assert.True(Part(screen, "_pageToggleIndicator_9/_toggle").GetComponent<Toggle>().isOn);
		EngineLoop.RunDrag(middle, middle + new Vector3(300, 0, 0), 10);
		EngineLoop.RunFor(2f);
		Assert.True(Part(screen, "_pageToggleIndicator_8/_toggle").GetComponent<Toggle>().isOn);

		Nav.Back();
		EngineLoop.RunFor(1f);
		Assert.Equal(10, EventSystem.current.pixelDragThreshold);
	}

	[Fact]
	public void PatternCategoriesFilterTheRowsAndSayWhenNoneAreLeft()
	{
		TestGame.Start();
		ScreenCollectionPatternsClass screen = Open<ScreenCollectionPatternsClass>();
		// Toggle2, labelled Completed, leaves only the 16/16 row, and Toggle1 leaves the other
		// nine.
		Assert.Equal("Completed", TextOf(screen, "_categoryToggleGroup/Toggle2/Label"));

		Choose(screen, "_categoryToggleGroup/Toggle2");
		Assert.Equal(1, screen.ListCollection.NumItemsWithData);
		Assert.Equal("Pattern 6 (Rare) 16/16 New!", TextOf(screen, "_listCollection/Item0/_label"));
		Choose(screen, "_categoryToggleGroup/Toggle1");
		Assert.Equal(9, screen.ListCollection.NumItemsWithData);
		Assert.False(Shown(screen, "_emptyListText"));

		// Emptying FishCollection[5] leaves no completed pattern. Choosing Completed again turns
		// Toggle1 off, lists nothing and shows the empty-list message.
		GameClass.Obj.GameData.FishCollection[5] = 0u;
		Choose(screen, "_categoryToggleGroup/Toggle2");
		Assert.False(Part(screen, "_categoryToggleGroup/Toggle1").GetComponent<Toggle>().isOn);
		Assert.Equal(0, screen.ListCollection.NumItemsWithData);
		Assert.True(Shown(screen, "_emptyListText"));
		Assert.Equal("You have no completed patterns.", TextOf(screen, "_emptyListText"));
	}
}
