using System;

/// <summary>
/// Event data naming the friend an event is about.
/// </summary>
public class FriendDataEventArgs : EventArgs
{
	public FriendDataEventArgs(UserProfileClass inUserProfile)
	{
		UserProfile = inUserProfile;
	}

	public UserProfileClass UserProfile { get; private set; }
}
