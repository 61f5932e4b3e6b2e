/*
 * Drives the game's friends screen, add-friends popup and account popups end to end on simulated
 * frames. Each test calls TestGame.Start for a fresh game, opens a screen or popup, and acts on
 * parts found by their field names through Tap, Part and the Friends helpers. It then advances
 * game time with EngineLoop.RunFor, which lets the connections, timeouts and list refreshes
 * happen. The assertions then check shown texts, alerts, row labels and the stub server's
 * PlayerData. Alerts are answered with AnswerAlert before the next step that needs the popup
 * behind them.
 */
using static TestGame;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Finding and pressing the parts of the friends screens.</summary>
public static class Friends
{
	/// <summary>
	/// Finds the named part, then its inner "_toggle" child, and sets isOn directly rather than
	/// calling Press, so onValueChanged fires even if the toggle is not active, enabled or
	/// interactable.
	/// </summary>
	public static void Flip(Component inRoot, string inToggle)
	{
		Toggle toggle = Part(Part(inRoot, inToggle), "_toggle").GetComponent<Toggle>();
		toggle.isOn = !toggle.isOn;
	}

	/// <summary>The texts of the alert on screen (title, message), or null.</summary>
	public static string Alert()
	{
		// Joins title and message with "|", which is why tests can match a title with
		// StartsWith("...|"); with no alert found the Unity Object truth test fails and null is
		// returned.
		AlertClass alert = Object.FindObjectOfType<AlertClass>();
		return alert ? TextOf(alert, "_title") + "|" + TextOf(alert, "_message") : null;
	}

	public static string[] Rows(ScreenFriendsClass inScreen)
	{
		// Reads the "_label" text of each ListItemBaseClass under ListCollection; the tests
		// compare the result as an ordered array, so the order found here is the order asserted.
		return inScreen.ListCollection.GetComponentsInChildren<ListItemBaseClass>().Select(r => TextOf(r, "_label")).ToArray();
	}

	public static void ConnectFacebook()
	{
		// Half a second of game time lets the connection complete before the caller opens screens
		// that depend on it.
		FacebookClass.Obj.Connect();
		EngineLoop.RunFor(0.5f);
	}
}

public class FriendsScreenTests
{
	private static ScreenFriendsClass Open()
	{
		// The push only queues the screen; one second of frames lets it open before GetScreen
		// fetches it.
		GameController.Obj.screenNavigator.Push(typeof(ScreenFriendsClass));
		EngineLoop.RunFor(1f);
		return GameController.Obj.GetScreen<ScreenFriendsClass>();
	}

	[Fact]
	public void ConnectButtonSignsInThenRankedFriendsAndCounterShow()
	{
		TestGame.Start();
		ScreenFriendsClass screen = Open();
		// Before connecting, the connect button and its text show, the ranking heading is hidden
		// and the list has no rows.
		Assert.True(Shown(screen, "_connectFbButton") && Shown(screen, "_connectFbText"));
		Assert.False(Shown(screen, "_headingLabel"));
		Assert.Empty(Friends.Rows(screen));

		Tap(screen, "_connectFbButton");

		Assert.False(Shown(screen, "_connectFbButton"));
		Assert.True(Shown(screen, "_headingLabel"));
		// The two friends come ranked with "N. " prefixes, followed by an unnumbered "Add friends"
		// row; the counter reads friends over a limit of 20.
		Assert.Equal(new[] { "1. Tomas", "2. Aiko", "Add friends" }, Friends.Rows(screen));
		Assert.Equal("2/20", TextOf(screen, "_friendsCounterText"));
	}

	[Fact]
	public void RemovingAFriendMovesTheRowsBelowUpAndAt19TheAddRowComesBack()
	{
		TestGame.Start();
		JSONClass server = GameServerClass.Obj.PlayerData;
		// Adds friends f3 to f20 both to the friends list and to the players table, so with the
		// two existing friends there are exactly 20; fishCollection grows with i, from (1u << 3) -
		// 1 = 7 up to (1u << 20) - 1 = 1048575, and the assertions expect F20 ranked first and F3
		// last.
		for (int i = 3; i <= 20; i++)
		{
			server["friends"].Add(JSONNode.Parse("{\"uid\":\"f" + i + "\",\"name\":\"F" + i + "\"}"));
			server["players"].Add("f" + i, JSONNode.Parse("{\"name\":\"F" + i + "\",\"fishCollection\":[" + ((1u << i) - 1) + "]}"));
		}
		Friends.ConnectFacebook();
		ScreenFriendsClass screen = Open();
		// At the limit of 20 no "Add friends" row is shown: all 20 rows are numbered friends.
		Assert.Equal(20, Friends.Rows(screen).Length);
		Assert.Equal(new[] { "1. F20", "2. F19", "3. F18" }, Friends.Rows(screen).Take(3));
		Assert.Equal("20. F3", Friends.Rows(screen).Last());
		Assert.Equal("20/20", TextOf(screen, "_friendsCounterText"));

		// Removing through game data rather than the screen; a tenth of a second lets the screen
		// rebuild, after which F18 moves up to second and the "Add friends" row returns at 19
		// friends.
		GameClass.Obj.GameData.RemoveFriend("f19");
		EngineLoop.RunFor(0.1f);

		string[] rows = Friends.Rows(screen);
		Assert.Equal(new[] { "1. F20", "2. F18", "3. F17" }, rows.Take(3));
		Assert.Equal(new[] { "19. F3", "Add friends" }, rows.Skip(18));
		Assert.Equal("19/20", TextOf(screen, "_friendsCounterText"));
	}
}

public class AddFriendsPopupTests
{
	private static PopupAddFriendsClass Popup
	{
		// Fetched anew on each use.
		get { return GameController.Obj.GetPopup<PopupAddFriendsClass>(); }
	}

	private static string[] Rows()
	{
		// Row names in order; the first row is always the invite row in these tests.
		return Popup.GetComponentsInChildren<ListItemFriendClass>().Select(r => TextOf(r, "_nameText")).ToArray();
	}

	[Fact]
	public void ConnectsOnYesThenListsSearchesInvitesAndAddsFriends()
	{
		TestGame.Start();
		Popup.TryToShowAddFriendsPopup();
		EngineLoop.RunFor(0.5f);
		// Showing the popup while not connected to Facebook first asks to connect; answering Yes
		// connects and then opens the popup.
		Assert.Contains("You need to connect to Facebook to add friends.", Friends.Alert());

		AnswerAlert("YesButton");
		Assert.True(Popup.gameObject.activeSelf);
		Assert.Equal(new[] { "Invite friends to play", "Noor", "Nora", "Ben" }, Rows());

		// Setting text raises onValueChanged, which drives the search; "NOR" keeps Nora but not
		// Noor, so the match ignores case and looks for the letters in sequence, not just a shared
		// start.
		Part(Popup, "_searchFriendTextInput").GetComponent<InputField>().text = "NOR";
		EngineLoop.RunFor(0.1f);
		Assert.Equal(new[] { "Invite friends to play", "Nora" }, Rows());

		// The popup's own action button sends one invite request.
		Tap(Popup, "_actionButton");
		Assert.Equal(1, FacebookClass.Obj.FriendInviteRequests);

		// "p2004" is the row part for that player; its action button adds the friend, closes the
		// popup and writes the uid into the server's friends list as well as the game data.
		Tap(Part(Popup, "p2004"), "_actionButton");
		Assert.False(Popup.gameObject.activeSelf);
		Assert.Contains(GameServerClass.Obj.PlayerData["friends"].AsArray.Cast<JSONNode>(), f => f["uid"].Value == "p2004");
		Assert.NotNull(GameClass.Obj.GameData.GetFriend("p2004"));
	}

	[Fact]
	public void AfterARestoreTheFriendsOfTheRestoredGameAreNotOffered()
	{
		TestGame.Start();
		Popup.TryToShowAddFriendsPopup();
		EngineLoop.RunFor(0.5f);
		AnswerAlert("YesButton");
		Tap(Popup, "_closeButton");

		// Fetching the linked games and answering Yes restores the linked game; reopening then
		// lists Tomas, who was absent from the list before the restore.
		GameClass.Obj.GetGamesFromLoggedInSocialIDs();
		EngineLoop.RunFor(0.5f);
		AnswerAlert("YesButton");
		Popup.TryToShowAddFriendsPopup();
		EngineLoop.RunFor(0.1f);

		Assert.Equal(new[] { "Invite friends to play", "Tomas", "Noor", "Nora", "Ben" }, Rows());
	}

	[Fact]
	public void WithoutTheFriendsPermissionNoFriendsAreListedAndTheStopAlertShows()
	{
		TestGame.Start();
		// With only public_profile granted, the connection succeeds but no friend candidates are
		// listed, leaving just the invite row.
		GameServerClass.Obj.PlayerData["facebook"]["permissions"] = JSONNode.Parse("[\"public_profile\"]");
		Popup.TryToShowAddFriendsPopup();
		EngineLoop.RunFor(0.5f);
		AnswerAlert("YesButton");
		Assert.Equal(new[] { "Invite friends to play" }, Rows());

		Tap(Popup, "_closeButton");
		// A second try after closing shows the "Friends list not available" alert instead of the
		// popup.
		Popup.TryToShowAddFriendsPopup();
		EngineLoop.RunFor(0.5f);

		Assert.StartsWith("Friends list not available|", Friends.Alert());
		Assert.False(Popup.gameObject.activeSelf);
	}
}

public class AccountsPopupTests
{
	private static PopupAccountLoginClass Popup
	{
		get { return GameController.Obj.GetPopup<PopupAccountLoginClass>(); }
	}

	[Fact]
	public void SaveModeSignsInWithSuccessAlertAndSwitchingOffSignsOut()
	{
		TestGame.Start();
		// Save mode sets the title and the Icon-SaveData image; the Facebook toggle starts off
		// because the game is not connected.
		PopupAccountLoginClass.ShowInSaveMode();
		EngineLoop.RunFor(0.5f);
		Assert.Equal("Save Your Game", TextOf(Popup, "_title"));
		Assert.Equal("Icon-SaveData", Part(Popup, "_popupImage").GetComponent<Image>().sprite.name);
		Assert.False(Part(Popup, "_facebookToggle").GetComponent<Assets.Scripts.PopupScreens.CustomToggleButton>().IsOn);

		Friends.Flip(Popup, "_facebookToggle");
		// The connecting alert appears at once on the flip; the success alert replaces it only
		// after frames run.
		Assert.Contains("Connecting to social account...", Friends.Alert());
		EngineLoop.RunFor(0.5f);
		Assert.True(FacebookClass.Obj.Connected);
		Assert.Contains("You have successfully signed in.", Friends.Alert());
		AnswerAlert("OkButton");
		Assert.False(Popup.gameObject.activeSelf);

		// Reopened without running frames; flipping the toggle again signs out, and no alert
		// follows.
		PopupAccountLoginClass.ShowInSaveMode();
		Friends.Flip(Popup, "_facebookToggle");
		EngineLoop.RunFor(0.5f);
		Assert.False(FacebookClass.Obj.Connected);
		Assert.Null(Friends.Alert());
	}

	[Fact]
	public void SaveModeFailureSaysLoginFailedAndNoAnswerIn10sSaysCannotConnect()
	{
		TestGame.Start();
		// Without a "facebook" entry the server answers the login with a failure, giving "Login
		// failed.".
		GameServerClass.Obj.PlayerData.Remove("facebook");
		PopupAccountLoginClass.ShowInSaveMode();
		Friends.Flip(Popup, "_facebookToggle");
		EngineLoop.RunFor(0.5f);
		Assert.Contains("Login failed.", Friends.Alert());
		AnswerAlert("OkButton");

		// Offline, the server never answers: at 9.5 s the connecting alert is still shown, and by
		// 10.5 s it has been replaced by the cannot-connect alert, so the timeout lies between the
		// two.
		GameServerClass.Obj.Online = false;
		Friends.Flip(Popup, "_facebookToggle");
		EngineLoop.RunFor(9.5f);
		Assert.Contains("Connecting to social account...", Friends.Alert());
		EngineLoop.RunFor(1f);
		Assert.Contains("Cannot connect to social account. Please try again later.", Friends.Alert());
	}

	[Fact]
	public void ClosingInSaveModeWarnsFirstAndClosesOnlyOnOk()
	{
		TestGame.Start();
		PopupAccountLoginClass.ShowInSaveMode();
		EngineLoop.RunFor(0.5f);

		// The close button in save mode warns first; Cancel keeps the popup open and only Ok
		// closes it.
		Tap(Popup, "_closeButton");
		Assert.Contains("We are not responsible for any loss of game progress.", Friends.Alert());
		AnswerAlert("CancelButton");
		Assert.True(Popup.gameObject.activeSelf);

		Tap(Popup, "_closeButton");
		AnswerAlert("OkButton");
		Assert.False(Popup.gameObject.activeSelf);
	}
}

/// <summary>Its own class: the Google Play Games events are static and would reach the popups of other tests.</summary>
public class AccountsRestoreTests
{
	[Fact]
	public void RestoreModeSignInOffersTheLinkedGameAndYesRestoresIt()
	{
		TestGame.Start();
		PopupAccountLoginClass.ShowInRestoreMode();
		EngineLoop.RunFor(0.5f);
		PopupAccountLoginClass popup = GameController.Obj.GetPopup<PopupAccountLoginClass>();
		Assert.Equal("Restore Your Game", TextOf(popup, "_title"));
		Assert.Equal("Icon-RestoreData", Part(popup, "_popupImage").GetComponent<Image>().sprite.name);

		// Flipping the game-services toggle authenticates, closes the popup and fetches the games
		// linked to the signed-in account, here one (p0999), offered through an alert.
		Friends.Flip(popup, "_gameServicesToggle");
		Assert.Contains("Connecting to social accounts...", Friends.Alert());
		EngineLoop.RunFor(1f);

		Assert.True(GameServicesClass.Authenticated);
		Assert.False(popup.gameObject.activeSelf);
		Assert.Equal("p0999", Assert.Single(GameClass.Obj.LoggedInSocialGames).Uid);
		Assert.Equal("Restore Your Game|Restore the saved game of Mika? It replaces the game you are playing.", Friends.Alert());
		// No keeps the current player p1000.
		AnswerAlert("NoButton");
		Assert.Equal("p1000", GameClass.Obj.GameData.PlayerProfile.Uid);

		GameClass.Obj.GetGamesFromLoggedInSocialIDs();
		EngineLoop.RunFor(0.5f);
		// Yes replaces the game: the uid, the essence balance and the zen pond decorations all
		// come from the restored player.
		AnswerAlert("YesButton");
		Assert.Equal("p0999", GameClass.Obj.GameData.PlayerProfile.Uid);
		Assert.Equal(1200, GameShopClass.Essence);
		Nav.Push(typeof(ScreenZenPondClass));
		EngineLoop.RunFor(1f);
		Assert.Equal(2, Nav.GetScreen<ScreenZenPondClass>().GetComponentsInChildren<ZenPondDecorationClass>().Length);

		// The server answers as the restored player, whose only linked game is now the one played.
		GameClass.Obj.GetGamesFromLoggedInSocialIDs();
		EngineLoop.RunFor(0.5f);
		// No alert means no other linked game is offered.
		Assert.Null(Friends.Alert());
		Assert.Equal("p0999", GameServerClass.Obj.PlayerData["profile"]["uid"].Value);
	}
}
