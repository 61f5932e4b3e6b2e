using System;
using System.Collections.Generic;
using lib.locale;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The friends ranking: one row per friend of GameClass.ServerFriendsData (best first, rank and name)
/// while Facebook is connected, then the add-friend row while there are fewer than MAX_RANKED_FRIENDS.
/// </summary>
public class ScreenRankingBaseClass : ScreenPanelListClass
{
	protected const int MAX_RANKED_FRIENDS = 20;

	[SerializeField] protected Text _headingLabel;
	[SerializeField] protected Text _subHeadingLabel;

	protected override void Initialise()
	{
		base.Initialise();

		_headingLabel.text = Loc.T( "Friends Ranking", "IDS_RANKING_HEADING" );
		_subHeadingLabel.text = Loc.T( "Ranked by koi colours collected", "IDS_RANKING_SUBHEADING" );
	}

	protected virtual void PopulateListWithFriendsDataEventHandler( object sender, EventArgs e )
	{
		ListCollection.RunTimeReset();
		if( !FacebookClass.Obj.Connected )
			return;

		List<UserProfileClass> friends = GameClass.Obj.ServerFriendsData;
		for( int i = 0; i < friends.Count; i++ )
			ListCollection.AddNewItem<ListItemRankingClass>( new ListItemDataRankingClass( i + 1, friends[i].Uid, friends[i].Name, false ) );

		if( friends.Count < MAX_RANKED_FRIENDS )
			InsertAddFriendListItem();
	}

	protected void InsertAddFriendListItem()
	{
		ListCollection.AddNewItem<ListItemRankingClass>( new ListItemDataRankingClass( 0, null, null, true ) );
	}

	/// <summary>
	/// A friend was added: the ranking is asked for again.
	/// </summary>
	protected void FriendAdded( FriendDataEventArgs e )
	{
		GameClass.Obj.ServerFriendsDataReadyEvent -= PopulateListWithFriendsDataEventHandler;
		GameClass.Obj.ServerFriendsDataReadyEvent += PopulateListWithFriendsDataEventHandler;
		GameClass.Obj.GetServerFriendsData( 15f );
	}
}
