/// <summary>
/// Shows the profiles whose name contains FilterName (case ignored); an empty FilterName shows all.
/// </summary>
public class ListCollectionFriendsFilterByNameClass : ListCollectionFriendsFilterBaseClass
{
	private string _filterName = string.Empty;

	public string FilterName
	{
		get { return _filterName; }
		set
		{
			_filterName = value;
			RaiseFilterUpdate();
		}
	}

	public override bool IsShown( UserProfileClass inProfile )
	{
		return inProfile.Name.IndexOf( _filterName, System.StringComparison.OrdinalIgnoreCase ) >= 0;
	}
}
