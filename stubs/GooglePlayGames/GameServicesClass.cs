// Stands in for the game's Google Play Games services wrapper (sign-in and the achievements screen).
using System;
using SimpleJSON;

/// <summary>
/// Google Play Games sign-in: Connect signs in the account named by the `gameServices` section of the
/// player's data, or fails when there is none; answers come on a later frame and never while offline.
/// </summary>
public static class GameServicesClass
{
	public static event EventHandler ServiceConnectedEvent;
	public static event EventHandler ServiceConnectionFailedEvent;
	public static event EventHandler ServiceDisconnectedEvent;

	public static bool Authenticated { get; private set; }
	public static string PlayerId { get; private set; }

	/// <summary>Number of times the achievements screen was asked for.</summary>
	public static int ShowAchievementsRequests { get; private set; }

	public static void Connect()
	{
		GameServerClass.Obj.AnswerSignIn( "gameServices", ConnectAnswerHandler );
	}

	private static void ConnectAnswerHandler( JSONNode inAccount )
	{
		Authenticated = inAccount != null;
		PlayerId = Authenticated ? (string)inAccount["id"] : null;
		Raise( Authenticated ? ServiceConnectedEvent : ServiceConnectionFailedEvent );
	}

	public static void Disconnect()
	{
		Authenticated = false;
		PlayerId = null;
		Raise( ServiceDisconnectedEvent );
	}

	public static void ShowAchievements()
	{
		ShowAchievementsRequests++;
	}

	private static void Raise( EventHandler inEvent )
	{
		if( inEvent != null )
			inEvent( null, EventArgs.Empty );
	}
}
