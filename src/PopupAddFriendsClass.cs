/*
 * A popup listing the player's Facebook friends, each row with an Add button. The list can be
 * narrowed by a typed name and leaves out those who are already game friends. Initialise builds
 * the list from FacebookClass's friends with a name filter and an already-friends filter. Show
 * refreshes the already-friends filter from the current game data, and StartHide clears the
 * search. TryToShowAddFriendsPopup opens it only with a Facebook connection and the user_friends
 * permission, and offers to connect otherwise. After such a connect the popup opens once the
 * friend profiles arrive. A row's button either opens the Facebook invite for the special invite
 * ID or adds that friend and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using lib.locale;
using System.Collections.Generic;

public class PopupAddFriendsClass : PopupBaseClass
{

    //--------------------------------------------------
    // Class Variables
    // 
    // -------------------------------------------------
    [SerializeField] protected InputField _searchFriendTextInput;
    [SerializeField] private ListCollectionFriendsClass _listCollection;


    //--------------------------------------------------
    // Methods
    // 
    // -------------------------------------------------
    protected override void Initialise()
    {
        base.Initialise();

        List<UserProfileClass> fbFriends = FacebookClass.Obj.FriendsSocialDataList;

        _searchFriendTextInput.placeholder.GetComponent<Text>().text = Loc.T("Facebook friends search", "IDS_GIFTING_SEARCH_FRIENDS_PROMPT");
        _searchFriendTextInput.onValueChanged.AddListener(SearchFriendTextChangeHandler);

        // The Facebook friend list is read once, here; Show updates only the already-friends
        // filter and does not reload this list.
        InitialiseFriendSelectorList(fbFriends);
    }


    public override void Show()
    {
        base.Show();
        // The friends of the game being played (a restore replaces the game's data); setting them rebuilds the rows.
        ((ListCollectionFriendsFilterByFriendsListClass)_listCollection.GetFilterByType(typeof(ListCollectionFriendsFilterByFriendsListClass))).FilterFriendsList = GameClass.Obj.GameData.FriendsProfiles;
    }

    public override void StartHide()
    {
        base.StartHide();
        // Setting the text goes through onValueChanged, so the name filter is reset to empty for
        // the next opening.
        _searchFriendTextInput.text = string.Empty;
    }

    private void InitialiseFriendSelectorList(List<UserProfileClass> inFacebookFriends)
    {
        _listCollection.Initialise( inFacebookFriends, Loc.T("Add", "IDS_ADD"));
        _listCollection.AddFilterByType(typeof(ListCollectionFriendsFilterByNameClass));

        // This is the filter instance that Show later finds by type and updates.
        ListCollectionFriendsFilterByFriendsListClass filterFromAlreadyFriends = new ListCollectionFriendsFilterByFriendsListClass();
        filterFromAlreadyFriends.FilterFriendsList = GameClass.Obj.GameData.FriendsProfiles;
        _listCollection.AddFilter(filterFromAlreadyFriends);
    }

    private void SearchFriendTextChangeHandler(string s)
    {
        var filter = _listCollection.GetFilterByType(typeof(ListCollectionFriendsFilterByNameClass)) as ListCollectionFriendsFilterByNameClass;
        filter.FilterName = s;
    }

    public void FriendActionButtonClickedHandler(ListItemDataFriendClass inData)
    {
        // An empty or null ID does nothing, and the invite entry leaves the popup open while any
        // other ID adds the friend and closes it.
        if (string.IsNullOrEmpty(inData.Id) == false)
        {
            if (inData.Id == ListCollectionFriendsClass.INVITE_FRIENDS_ID)
            {
                FacebookClass.Obj.ShowFriendInvite();
            }
            else
            {
                GameFriendsClass.AddFriend(inData.Id);
                StartHide();
            }
        }
    }
    /// <summary>
    /// When FacebookClass.Obj is null, nothing is shown.
    /// </summary>
    public void TryToShowAddFriendsPopup()
    {
        FacebookClass fb = FacebookClass.Obj;
        if (fb != null)
        {
            if (fb.Connected == false)
            {
                // Choosing Yes starts a connect, and the popup then opens only when the friend
                // profiles arrive.
                AlertManager.ShowAlertYesNo(Loc.T("You need to connect to Facebook to add friends. Connect now?", "IDS_ADD_FRIENDS_FACEBOOK_CONNECT"), null, AlertClass.Type.ALERT_INFO, FacebookConnectYesHandler);
            }
            else if (fb.HasPermission("user_friends") == false)
            {
                AlertManager.ShowAlertOk(Loc.T("Facebook friends list permission is not given. Please reauthorise it in Facebook", "IDS_ADD_FRIENDS_FACEBOOK_NO_PERMISSION"), Loc.T("Friends list not available", "IDS_ADD_FREINDS_FACEBOOK_NO_PERMISSION_TITLE"), AlertClass.Type.ALERT_STOP);
            }
            else
            {
                Show();
            }
        }
    }
    
    private void FacebookConnectYesHandler()
    {
        // The subscriptions are made before Connect so that an event raised during the call is not
        // missed.
        FacebookClass.Obj.FriendProfilesReceived += FriendsReceivedHandler;
        FacebookClass.Obj.FacebookConnectionCancelled += ConnectEndedHandler;
        FacebookClass.Obj.FacebookConnectionFailedGeneric += ConnectEndedHandler;
        FacebookClass.Obj.Connect();
    }

    private void FriendsReceivedHandler(object sender, System.EventArgs e)
    {
        ConnectEndedHandler(sender, e);
        // This path shows the popup without the user_friends permission check that
        // TryToShowAddFriendsPopup makes.
        Show();
    }

    private void ConnectEndedHandler(object sender, System.EventArgs e)
    {
        // Unsubscribes so the popup opens only once per connect request, and not after a cancelled or failed one.
        FacebookClass.Obj.FriendProfilesReceived -= FriendsReceivedHandler;
        FacebookClass.Obj.FacebookConnectionCancelled -= ConnectEndedHandler;
        FacebookClass.Obj.FacebookConnectionFailedGeneric -= ConnectEndedHandler;
    }

}
