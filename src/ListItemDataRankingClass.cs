/// <summary>
/// One row of the friends ranking: rank (Id), the friend's uid and name; the add-friend row has
/// HasAddButton set and no friend.
/// </summary>
public class ListItemDataRankingClass : ListItemDataBaseClass
{
	public int Id { get; set; }
	public string Uid { get; private set; }
	public string Name { get; private set; }
	public bool HasAddButton { get; private set; }

	public ListItemDataRankingClass( int inId, string inUid, string inName, bool inHasAddButton )
	{
		Id = inId;
		Uid = inUid;
		Name = inName;
		HasAddButton = inHasAddButton;
	}

	public override string ToString()
	{
		return HasAddButton ? lib.locale.Loc.T( "Add friends", "IDS_ADD_FRIENDS" ) : Id + ". " + Name;
	}
}
