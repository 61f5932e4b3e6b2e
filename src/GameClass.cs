using System;
using System.Collections.Generic;
using lib.locale;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The game's state: the player's data and the content loaded at start, the server's clock, and
/// the server calls for friends' data.
/// </summary>
public class GameClass
{
	public static GameClass Obj { get; private set; }

	public GameDataClass GameData { get; private set; }
	/// <summary>
	/// The pond data file (pond colours, eventPondColors).
	/// </summary>
	public JSONNode PondData { get; private set; }
	/// <summary>
	/// The decoration catalogue: decoration id -> its JSON.
	/// </summary>
	public Dictionary<int, JSONNode> ZenPondDecorationData { get; private set; }
	public int ServerTimeAtGameStart { get; private set; }

	private float _gameTimeAtStart;

	public float ElapsedTimeInSecondsSinceGameStart
	{
		get { return Time.time - _gameTimeAtStart; }
	}

	public int ServerTimeNow
	{
		get { return ServerTimeAtGameStart + (int)ElapsedTimeInSecondsSinceGameStart; }
	}

	public List<UserProfileClass> ServerFriendsData { get; private set; } = new List<UserProfileClass>();
	public event EventHandler ServerFriendsDataReadyEvent;

	public GameClass()
	{
		Obj = this;
	}

	/// <summary>
	/// From the server's answer {"serverTime", "player"}: the player's data and essence; the game's clock starts here.
	/// </summary>
	public void SetPlayerData(JSONNode inAnswer)
	{
		ServerTimeAtGameStart = inAnswer["serverTime"].AsInt;
		_gameTimeAtStart = Time.time;
		GameData = new GameDataClass(inAnswer["player"]);
		GameShopClass.Essence = inAnswer["player"]["essence"].AsInt;
	}

	public void SetPondData(JSONNode inData)
	{
		PondData = inData;
	}

	/// <summary>
	/// The catalogue file is an object keyed by decoration id.
	/// </summary>
	public void SetZenPondDecorationData(JSONNode inData)
	{
		JSONClass catalogue = inData.AsObject;
		ZenPondDecorationData = new Dictionary<int, JSONNode>();
		foreach (string tid in catalogue.keys)
		{
			ZenPondDecorationData[int.Parse(tid)] = catalogue[tid];
		}
	}

	/// <summary>
	/// Logs the error; inSerious ones as errors, others as warnings.
	/// </summary>
	public static void HandleError(string inMessage, bool inSerious = false)
	{
		if (inSerious)
		{
			Debug.LogError("GameClass error: " + inMessage);
		}
		else
		{
			Debug.LogWarning("GameClass error: " + inMessage);
		}
	}

	/// <summary>
	/// Asks the server for the friends' ranking; ServerFriendsDataReadyEvent follows the answer.
	/// </summary>
	public void GetServerFriendsData(float inTimeoutSeconds)
	{
		GameServerClass.Obj.GetRankedFriends(delegate(JSONNode inAnswer)
		{
			ServerFriendsData = UserProfileClass.ReadList(inAnswer);
			if (ServerFriendsDataReadyEvent != null)
			{
				ServerFriendsDataReadyEvent(this, EventArgs.Empty);
			}
		});
	}

	/// <summary>
	/// The games ({uid, name}) linked to the signed-in social accounts, as the server last answered.
	/// </summary>
	public List<UserProfileClass> LoggedInSocialGames { get; private set; } = new List<UserProfileClass>();

	/// <summary>
	/// Asks the server for the games linked to the signed-in Facebook and Google Play Games accounts,
	/// then offers to restore them.
	/// </summary>
	public void GetGamesFromLoggedInSocialIDs()
	{
		List<string> socialIds = new List<string>();
		if (FacebookClass.Obj.Connected)
		{
			socialIds.Add(FacebookClass.Obj.UserId);
		}
		if (GameServicesClass.Authenticated)
		{
			socialIds.Add(GameServicesClass.PlayerId);
		}
		GameServerClass.Obj.GetGamesFromSocialIDs(socialIds.ToArray(), delegate(JSONNode inAnswer)
		{
			LoggedInSocialGames = UserProfileClass.ReadList(inAnswer);
			OfferToRestoreGame(0);
		});
	}

	/// <summary>
	/// Asks, for each linked game from inIndex on other than the one being played, whether to restore
	/// it, until one is taken: the server then answers as that player, and its data replaces the game's.
	/// </summary>
	private void OfferToRestoreGame(int inIndex)
	{
		int index = LoggedInSocialGames.FindIndex(inIndex, game => game.Uid != GameData.PlayerProfile.Uid);
		if (index < 0)
		{
			return;
		}
		UserProfileClass offered = LoggedInSocialGames[index];
		AlertManager.ShowAlertYesNo(Loc.T("Restore the saved game of " + offered.Name + "? It replaces the game you are playing.", "IDS_RESTORE_GAME_BODY", offered.Name),
			Loc.T("Restore Your Game", "IDS_LOGIN_POPUP_RESTORE_TITLE"), AlertClass.Type.ALERT_INFO,
			delegate { GameServerClass.Obj.RestoreGame(offered.Uid, SetPlayerData); },
			delegate { OfferToRestoreGame(index + 1); });
	}
}
