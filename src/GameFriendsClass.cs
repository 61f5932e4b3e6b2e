using SimpleJSON;

/// <summary>
/// Adding friends in the game: the server adds the friend, then the game data gets the friend's profile
/// and FriendAddedCallback is told.
/// </summary>
public static class GameFriendsClass
{
	public static FriendDataEvent FriendAddedCallback;

	public static void AddFriend( string inUid )
	{
		GameServerClass.Obj.AddFriend( inUid, FriendAddedAnswerHandler );
	}

	private static void FriendAddedAnswerHandler( JSONNode inAnswer )
	{
		if( inAnswer["error"] != null )
		{
			GameClass.HandleError( "AddFriend: " + inAnswer["error"].Value );
			return;
		}

		UserProfileClass profile = new UserProfileClass( inAnswer["uid"], inAnswer["name"] );
		GameClass.Obj.GameData.FriendsProfiles.Add( profile );
		if( FriendAddedCallback != null )
			FriendAddedCallback( new FriendDataEventArgs( profile ) );
	}
}
