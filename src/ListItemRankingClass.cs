using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the friends ranking; the add-friend row shows its button, which opens the add friends popup.
/// </summary>
public class ListItemRankingClass : ListItemBaseClass
{
	[SerializeField] private Button _addButton;

	private void Awake()
	{
		_addButton.onClick.AddListener( () => GameController.Obj.GetPopup<PopupAddFriendsClass>().TryToShowAddFriendsPopup() );
	}

	public override void RunTimeReset()
	{
		base.RunTimeReset();

		ListItemDataRankingClass data = Data as ListItemDataRankingClass;
		_addButton.gameObject.SetActive( data != null && data.HasAddButton );
	}
}
