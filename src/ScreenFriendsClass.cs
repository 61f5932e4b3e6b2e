using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Friends ranking screen: shows a link-account prompt while not connected and the ranked friends
/// list with a count once connected.
/// </summary>
public class ScreenFriendsClass : ScreenRankingBaseClass
{
    [SerializeField] private RipplingButtonClass _connectFbButton;
    [SerializeField] private Text _connectFbText;
	[SerializeField] private Text _friendsCounterText;

	/// <summary>
	/// The header title is set before the base call so the base setup can use it.
	/// </summary>
	protected override void Initialise()
	{
		// Regardless of state, set header text
		_headerTitle = lib.locale.Loc.T( "Friends", "IDS_FRIENDS" );

		base.Initialise();

		_connectFbText.text = lib.locale.Loc.T( "Please connect to Facebook to view your friends list.", "IDS_RANKING_FACEBOOK_CONNECT" );
		_connectFbButton.GetComponentInChildren<Text>().text = lib.locale.Loc.T( "Connect With Facebook", "IDS_FACEBOOK_CONNECT" );
		// Presses during a running connect attempt are ignored, so only one Connect call is in
		// flight at a time.
		_connectFbButton.RippleEndEvent += () =>
		{
			if( !FacebookClass.Obj.Connecting )
			{
				// Unsubscribe before subscribing so repeated presses never leave the handler
				// attached twice.
				FacebookClass.Obj.FacebookConnectedHandler -= ConnectedToFacebookHandler;
				FacebookClass.Obj.FacebookConnectedHandler += ConnectedToFacebookHandler;
				FacebookClass.Obj.Connect();
			}
		};
	}

	private void ConnectedToFacebookHandler( object o, System.EventArgs e )
	{
		// One-shot handler: it detaches itself so a later connect elsewhere does not refresh this
		// screen.
		FacebookClass.Obj.FacebookConnectedHandler -= ConnectedToFacebookHandler;

		// On a failed connect the prompt stays visible and only the headings are hidden.
		if( FacebookClass.Obj.Connected )
		{
			GameClass.Obj.ServerFriendsDataReadyEvent += PopulateListWithFriendsDataEventHandler;
			GameClass.Obj.GetServerFriendsData( 15f );

			_connectFbButton.gameObject.SetActive( false );
			_connectFbText.gameObject.SetActive( false );
		}

		_headingLabel.transform.parent.gameObject.SetActive( FacebookClass.Obj.Connected );
		_subHeadingLabel.gameObject.SetActive( FacebookClass.Obj.Connected );
	}

	// Used when navigating to the Screen from MainMenu
	public override void SetActive( bool inActive, Mode inMode )
	{
		// Updating the boolean here helps see the displayed UI more clearly
		bool fbStatus = FacebookClass.Obj.Connected;

		// Subscriptions are only made on Add and only dropped on Remove, so other SetActive calls
		// leave them as they are.
		if( inActive )
		{ 
			if( inMode == Mode.Add )
			{
				// The counter stays hidden until friends data has been populated once.
				_friendsCounterText.gameObject.SetActive( false );

				if( fbStatus )
				{
					// The list is reset before asking the server, so stale rows from an earlier
					// visit are not shown next to fresh data.
					ListCollection.RunTimeReset();

					GameClass.Obj.ServerFriendsDataReadyEvent += PopulateListWithFriendsDataEventHandler;
					GameClass.Obj.GetServerFriendsData( 15f );
				}

				_connectFbButton.gameObject.SetActive( !fbStatus );
				_connectFbText.gameObject.SetActive( !fbStatus );
				_headingLabel.transform.parent.gameObject.SetActive( fbStatus );
				_subHeadingLabel.gameObject.SetActive( fbStatus );

				// Assignment, not +=, so only this screen receives the friend-added callback.
				GameFriendsClass.FriendAddedCallback = FriendAdded;
				GameClass.Obj.GameData.EVENT_FRIEND_DATA_REMOVED += RemoveFriend;
			}
		}
		else
		{
			if( inMode == Mode.Remove )
			{
				GameClass.Obj.ServerFriendsDataReadyEvent -= PopulateListWithFriendsDataEventHandler;
				GameClass.Obj.ServerFriendsDataReadyEvent -= ConnectedToFacebookHandler;

                GameFriendsClass.FriendAddedCallback = null;
				GameClass.Obj.GameData.EVENT_FRIEND_DATA_REMOVED -= RemoveFriend;
			}
		}

		base.SetActive( inActive, inMode );

		// gets current values from server
		// you need to re-check FB and other connection variables after the Base call, since it may
		// have been updating/overriding the UI before doing the server calls
		if( inActive && inMode == Mode.Add )
		{
			// Fills the list from cached data right away, after the base call has set its UI,
			// without waiting for the server reply.
			PopulateListWithFriendsDataEventHandler( null, System.EventArgs.Empty );
		}
	}

	// Called when friends data returns from server
	protected override void PopulateListWithFriendsDataEventHandler( object sender, System.EventArgs e )
	{
		base.PopulateListWithFriendsDataEventHandler( sender, e );

		UpdateFriendsCounter();

		_friendsCounterText.gameObject.SetActive( true );
	}

	private void UpdateFriendsCounter()
	{
		// Example: with 12 friends this shows "12/" followed by MAX_RANKED_FRIENDS.
		_friendsCounterText.text = GameClass.Obj.ServerFriendsData.Count + "/" + MAX_RANKED_FRIENDS;
	}

	/// <summary>
	/// Removes the row whose Uid matches the removed friend and shifts every ranked row below it up
	/// by one.
	/// </summary>
	protected void RemoveFriend( FriendDataEventArgs e )
	{
		ListItemBaseClass removedListItem = null;

		// Find and remove list item
		for( int i = 0; i < ListCollection.Count; i++ )
		{
			ListItemBaseClass curListItem = ListCollection.GetItem( i );
			ListItemDataRankingClass curData = curListItem.Data as ListItemDataRankingClass;

			// Rows without ranking data are skipped and neither matched nor renumbered.
			if( curData == null )
				continue;

			// After found, we still need to update the Id's of all RankingItems below it
			if( removedListItem == null )
			{
				if( curData.Uid == e.UserProfile.Uid )
				{
					removedListItem = curListItem;
				}
			}
			else if( !curData.HasAddButton )
			{
				// This should still work even if someone below it has a null id
				// just means that there were multiple items with the same id, 
				// which isn't important if they don't display values
				if( curData.Id > 0 )
				{
					// Only rows after the removed one are renumbered, e.g. rows 4 and 5 become 3
					// and 4 when row 3 goes.
					curData.Id--;
					curListItem.RunTimeReset();
				}
			}
			else
			{
				// Do nothing if we've encountered the Add Friend List item.
				// There should not be anything beneath it.
			}
		}

		// If no row matched, the list and counter are left unchanged.
		if( removedListItem != null )
		{
			ListCollection.RemoveItem( removedListItem );
			Destroy( removedListItem.gameObject );

			// Updates internal cache and the UI
			UpdateFriendsCounter();

			// If we removed someone and immediately the counter goes down to 19, we need to add back the Add Friend List item
			if( GameClass.Obj.ServerFriendsData.Count == 19 )
				InsertAddFriendListItem();
		}
	}
}
