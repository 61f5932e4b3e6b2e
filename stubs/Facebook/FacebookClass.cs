// Stands in for the game's Facebook SDK wrapper (sign-in, permissions, friends' profiles, invite dialog).
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Facebook sign-in: Connect signs in the account named by the `facebook` section of the player's data
/// (id, name, permissions, friends), or fails when there is none; answers come on a later frame and
/// never while offline.
/// </summary>
public class FacebookClass : MonoBehaviour
{
	public static FacebookClass Obj { get; private set; }

	public event EventHandler FacebookConnectedHandler;
	public event EventHandler FacebookDisconnected;
	public event EventHandler FacebookConnectionCancelled;
	public event EventHandler FacebookConnectionFailedGeneric;
	public event EventHandler FriendProfilesReceived;

	public bool Connected { get; private set; }
	public bool Connecting { get; private set; }
	public string UserId { get; private set; }
	public List<UserProfileClass> FriendsSocialDataList { get; } = new List<UserProfileClass>();

	/// <summary>Number of times the invite dialog was asked for.</summary>
	public int FriendInviteRequests { get; private set; }

	private readonly List<string> _permissions = new List<string>();

	private void Awake()
	{
		Obj = this;
	}

	public void Connect()
	{
		Connecting = true;
		GameServerClass.Obj.AnswerSignIn( "facebook", ConnectAnswerHandler );
	}

	private void ConnectAnswerHandler( JSONNode inAccount )
	{
		Connecting = false;
		if( inAccount == null )
		{
			Raise( FacebookConnectionFailedGeneric );
			return;
		}

		Connected = true;
		UserId = inAccount["id"];
		_permissions.Clear();
		foreach( JSONNode permission in inAccount["permissions"].AsArray )
			_permissions.Add( permission );
		// Facebook hands out the friends list only with the user_friends permission.
		FriendsSocialDataList.Clear();
		if( HasPermission( "user_friends" ) )
		{
			foreach( JSONNode friend in inAccount["friends"].AsArray )
				FriendsSocialDataList.Add( new UserProfileClass( friend["id"], friend["name"] ) );
		}

		Raise( FacebookConnectedHandler );
		Raise( FriendProfilesReceived );
	}

	public void Disconnect()
	{
		Connected = false;
		UserId = null;
		_permissions.Clear();
		FriendsSocialDataList.Clear();
		Raise( FacebookDisconnected );
	}

	public bool HasPermission( string inPermission )
	{
		return _permissions.Contains( inPermission );
	}

	public void ShowFriendInvite()
	{
		FriendInviteRequests++;
	}

	private void Raise( EventHandler inEvent )
	{
		if( inEvent != null )
			inEvent( this, EventArgs.Empty );
	}
}
