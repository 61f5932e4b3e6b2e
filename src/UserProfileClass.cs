/// <summary>
/// A player's public profile: user id and display name.
/// </summary>
public class UserProfileClass
{
	public UserProfileClass(string inUid, string inName)
	{
		Uid = inUid;
		Name = inName;
	}

	public string Uid { get; private set; }
	public string Name { get; private set; }
}
