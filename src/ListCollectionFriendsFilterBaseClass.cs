/// <summary>
/// A rule deciding which profiles a ListCollectionFriendsClass shows; FilterUpdateCallback is raised when
/// the rule changes.
/// </summary>
public abstract class ListCollectionFriendsFilterBaseClass
{
	public FilterUpdateCallbackDelegate FilterUpdateCallback;

	public abstract bool IsShown( UserProfileClass inProfile );

	protected void RaiseFilterUpdate()
	{
		if( FilterUpdateCallback != null )
			FilterUpdateCallback();
	}
}
