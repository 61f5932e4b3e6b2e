using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the friends selector: the name and an action button that hands the row's data to the
/// PopupAddFriendsClass holding the list.
/// </summary>
public class ListItemFriendClass : MonoBehaviour
{
	[SerializeField] private Text _nameText;
	[SerializeField] private Button _actionButton;
	[SerializeField] private Text _actionText;

	public void SetData( ListItemDataFriendClass inData )
	{
		_nameText.text = inData.Name;
		_actionText.text = inData.ActionLabel;
		_actionButton.onClick.AddListener( () => GetComponentInParent<PopupAddFriendsClass>().FriendActionButtonClickedHandler( inData ) );
	}
}
