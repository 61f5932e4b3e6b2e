using System.Collections.Generic;

/// <summary>
/// Hides the profiles whose uid is in FilterFriendsList (e.g. those already friends in the game).
/// </summary>
public class ListCollectionFriendsFilterByFriendsListClass : ListCollectionFriendsFilterBaseClass
{
	private List<UserProfileClass> _filterFriendsList;

	public List<UserProfileClass> FilterFriendsList
	{
		get { return _filterFriendsList; }
		set
		{
			_filterFriendsList = value;
			RaiseFilterUpdate();
		}
	}

	public override bool IsShown( UserProfileClass inProfile )
	{
		return !_filterFriendsList.Exists( p => p.Uid == inProfile.Uid );
	}
}
