/// <summary>
/// One row of the friends selector: the person's id (or ListCollectionFriendsClass.INVITE_FRIENDS_ID),
/// the name shown and the action button's label.
/// </summary>
public class ListItemDataFriendClass
{
	public string Id { get; private set; }
	public string Name { get; private set; }
	public string ActionLabel { get; private set; }

	public ListItemDataFriendClass( string inId, string inName, string inActionLabel )
	{
		Id = inId;
		Name = inName;
		ActionLabel = inActionLabel;
	}
}
