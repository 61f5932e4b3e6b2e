// Stands in for the game server's friends and social-account calls (part of the game server stand-in).
using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using lib.utils;

/// <summary>
/// Friends calls, answered from the player's data: `friends` (the player's friends in the game),
/// `players` (other players the server knows, by uid: name, fishCollection, socialIds, their pond:
/// decorationsPlaced, fish; a linked game also holds a player's data of its own) and the sign-in
/// services' accounts (`facebook`, `gameServices`).
/// </summary>
public partial class GameServerClass
{
	/// <summary>
	/// The player's friends ({uid, name} each), best first: by the number of koi colours collected.
	/// </summary>
	public void GetRankedFriends( Action<JSONNode> inOnAnswer )
	{
		JSONArray ranked = new JSONArray();
		foreach( JSONNode friend in PlayerData["friends"].AsArray.Cast<JSONNode>().OrderByDescending( ColoursCollected ) )
			ranked.Add( friend );
		Answer( inOnAnswer, Copy( ranked ) );
	}

	private int ColoursCollected( JSONNode inFriend )
	{
		int colours = 0;
		JSONNode player = PlayerData["players"][inFriend["uid"].Value];
		if( player != null )
		{
			foreach( JSONNode mask in player["fishCollection"].AsArray )
				colours += Common.NumberOfSetBits( uint.Parse( mask.Value ) );
		}
		return colours;
	}

	/// <summary>
	/// A player's pond: {decorationsPlaced, fish} from their `players` entry (empty arrays where it has none).
	/// </summary>
	public void GetFriendPond( string inUid, Action<JSONNode> inOnAnswer )
	{
		JSONNode player = PlayerData["players"][inUid];
		JSONClass pond = new JSONClass();
		foreach( string part in new string[] { "decorationsPlaced", "fish" } )
			pond.Add( part, player.ContainsKey( part ) ? Copy( player[part] ) : new JSONArray() );
		Answer( inOnAnswer, pond );
	}

	/// <summary>
	/// Adds a known player to the player's friends and answers {uid, name}; an unknown uid answers {error}.
	/// </summary>
	public void AddFriend( string inUid, Action<JSONNode> inOnAnswer )
	{
		JSONClass answer = new JSONClass();
		if( PlayerData["players"][inUid] == null )
		{
			answer.Add( "error", "unknown player" );
		}
		else
		{
			answer.Add( "uid", inUid );
			answer.Add( "name", PlayerData["players"][inUid]["name"].Value );
			PlayerData["friends"].Add( answer );
		}
		Answer( inOnAnswer, answer );
	}

	/// <summary>
	/// The games ({uid, name}) linked to any of the given social account ids.
	/// </summary>
	public void GetGamesFromSocialIDs( string[] inSocialIds, Action<JSONNode> inOnAnswer )
	{
		JSONArray games = new JSONArray();
		foreach( KeyValuePair<string, JSONNode> player in PlayerData["players"].AsObject )
		{
			foreach( JSONNode socialId in player.Value["socialIds"].AsArray )
			{
				if( Array.IndexOf( inSocialIds, socialId.Value ) >= 0 )
				{
					JSONClass game = new JSONClass();
					game.Add( "uid", player.Key );
					game.Add( "name", player.Value["name"].Value );
					games.Add( game );
					break;
				}
			}
		}
		Answer( inOnAnswer, games );
	}

	/// <summary>
	/// Restores a linked game: from now on the server answers as that player, from its `players` entry
	/// (a player's data of its own); the sign-in accounts and the players stay. Answers as GetPlayerData.
	/// </summary>
	public void RestoreGame( string inUid, Action<JSONNode> inOnAnswer )
	{
		if( !Online )
			return;

		JSONClass game = Copy( PlayerData["players"][inUid] ).AsObject;
		foreach( string section in new string[] { "facebook", "gameServices", "players" } )
			game.Add( section, PlayerData[section] );
		PlayerData = game;
		GetPlayerData( inOnAnswer );
	}

	/// <summary>
	/// The sign-in services' answer: the account section of the player's data (null when it has none).
	/// </summary>
	public void AnswerSignIn( string inAccountSection, Action<JSONNode> inOnAnswer )
	{
		Answer( inOnAnswer, PlayerData.ContainsKey( inAccountSection ) ? PlayerData[inAccountSection] : null );
	}
}
