/*
 * Builds the friends selector rows. Initialise stores the profiles and the action label, and each
 * added filter gets UpdateFriendsList as its callback. Every rebuild destroys all rows, then adds
 * the invite row and each profile that all filters show.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using lib.locale;

/// <summary>
/// The friends selector list: the invite row first, then one row per profile that every filter shows.
/// </summary>
public class ListCollectionFriendsClass : MonoBehaviour
{
	public const string INVITE_FRIENDS_ID = "INVITE_FRIENDS";

	private List<UserProfileClass> _profiles = new List<UserProfileClass>();
	private string _actionLabel;
	private readonly List<ListCollectionFriendsFilterBaseClass> _filters = new List<ListCollectionFriendsFilterBaseClass>();
	private readonly List<ListItemFriendClass> _items = new List<ListItemFriendClass>();

	public void Initialise( List<UserProfileClass> inProfiles, string inActionLabel )
	{
		// Kept as given: no rows change until a filter is added or changed, or UpdateFriendsList
		// is called.
		_profiles = inProfiles;
		_actionLabel = inActionLabel;
	}

	public void AddFilterByType( Type inFilterType )
	{
		// The type needs a parameterless constructor and must derive from the filter base class,
		// or this throws.
		AddFilter( (ListCollectionFriendsFilterBaseClass)Activator.CreateInstance( inFilterType ) );
	}

	public void AddFilter( ListCollectionFriendsFilterBaseClass inFilter )
	{
		// Assignment replaces any earlier callback, so a filter updates only the last list it was
		// added to.
		inFilter.FilterUpdateCallback = UpdateFriendsList;
		_filters.Add( inFilter );
		UpdateFriendsList();
	}

	public ListCollectionFriendsFilterBaseClass GetFilterByType( Type inFilterType )
	{
		// Matches the exact type, so a subclass is not found; null when none matches.
		return _filters.Find( f => f.GetType() == inFilterType );
	}

	/// <summary>
	/// Rebuilds the rows from the profiles and filters.
	/// </summary>
	public void UpdateFriendsList()
	{
		foreach( ListItemFriendClass item in _items )
			Destroy( item.gameObject );
		_items.Clear();

		AddRow( new ListItemDataFriendClass( INVITE_FRIENDS_ID, Loc.T( "Invite friends to play", "IDS_INVITE_FRIENDS" ), Loc.T( "Invite", "IDS_INVITE" ) ) );
		foreach( UserProfileClass profile in _profiles )
		{
			// With no filters TrueForAll is true, so every profile is shown.
			if( _filters.TrueForAll( f => f.IsShown( profile ) ) )
				AddRow( new ListItemDataFriendClass( profile.Uid, profile.Name, _actionLabel ) );
		}
	}

	private void AddRow( ListItemDataFriendClass inData )
	{
		ListItemFriendClass item = Instantiate( BlankPrefab.Make<ListItemFriendClass>(), transform );
		item.name = inData.Id;
		item.SetData( inData );
		_items.Add( item );
	}
}
