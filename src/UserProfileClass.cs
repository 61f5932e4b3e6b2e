using System.Collections.Generic;
using SimpleJSON;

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

	/// <summary>The profiles of a JSON array of {uid, name}.</summary>
	public static List<UserProfileClass> ReadList(JSONNode inArray)
	{
		List<UserProfileClass> profiles = new List<UserProfileClass>();
		foreach (JSONNode profile in inArray.AsArray)
		{
			profiles.Add(new UserProfileClass(profile["uid"].Value, profile["name"].Value));
		}
		return profiles;
	}
}
