using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the friends ranking: tapping a friend's row opens that friend's pond; the add-friend
/// row shows its add button instead, which opens the add friends popup.
/// </summary>
public class ListItemRankingClass : ListItemBaseClass
{
	[SerializeField] private Button _button;
	[SerializeField] private Button _addButton;

	private void Awake()
	{
		_button.onClick.AddListener( OpenFriendsPond );
		_addButton.onClick.AddListener( () => GameController.Obj.GetPopup<PopupAddFriendsClass>().TryToShowAddFriendsPopup() );
	}

	public override void RunTimeReset()
	{
		base.RunTimeReset();

		ListItemDataRankingClass data = Data as ListItemDataRankingClass;
		_addButton.gameObject.SetActive( data != null && data.HasAddButton );
		_button.gameObject.SetActive( data != null && !data.HasAddButton );
	}

	/// <summary>
	/// Asks the server for the friend's pond (placed decorations and koi), then shows it.
	/// </summary>
	private void OpenFriendsPond()
	{
		string uid = ( (ListItemDataRankingClass)Data ).Uid;
		GameServerClass.Obj.GetFriendPond( uid, delegate( SimpleJSON.JSONNode inAnswer )
		{
			GameController.Obj.GetScreen<ScreenZenPondClass>().SetContext( uid, null, GameDataClass.ReadPlacements( inAnswer["decorationsPlaced"].AsArray ), GameDataClass.ReadFish( inAnswer["fish"].AsArray ) );
			GameController.Obj.screenNavigator.Push( typeof( ScreenZenPondClass ) );
		} );
	}
}
