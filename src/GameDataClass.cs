using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// The player's game state as the server sent it: profile, friends, fish, collections and zen
/// pond decorations.
/// </summary>
public class GameDataClass
{
	private readonly Dictionary<int, int> _decorationsOwned = new Dictionary<int, int>();

	public UserProfileClass PlayerProfile { get; private set; }
	public List<UserProfileClass> FriendsProfiles { get; private set; }
	public List<GeneticsClass> FishList { get; private set; }
	/// <summary>
	/// Per pattern, a mask of the colours collected: bit base*8+spot.
	/// </summary>
	public uint[] FishCollection { get; private set; }
	/// <summary>
	/// Per pattern, a mask of the colours ascended to dragons: bit base*8+spot.
	/// </summary>
	public uint[] DragonCollection { get; private set; }
	/// <summary>
	/// Collections completed since last seen: pattern*2, +1 for the rare half.
	/// </summary>
	public List<int> CollectionsRecentlyCompleted { get; private set; }
	public List<int> DragonCollectionsRecentlyCompleted { get; private set; }
	public int Awakens { get; private set; }
	/// <summary>
	/// Ids of the awards unlocked, and of those unlocked since the awards screen was last opened.
	/// </summary>
	public List<string> AchievementsUnlocked { get; private set; }
	public List<string> AchievementsRecentlyUnlocked { get; private set; }
	public List<ZenPondDecorationDataClass> ZenPondDecorationPlacements { get; private set; }

	public event FriendDataEvent EVENT_FRIEND_DATA_REMOVED;

	public GameDataClass(JSONNode inData)
	{
		PlayerProfile = new UserProfileClass(inData["profile"]["uid"].Value, inData["profile"]["name"].Value);
		FriendsProfiles = UserProfileClass.ReadList(inData["friends"]);

		FishList = ReadFish(inData["fish"].AsArray);

		FishCollection = ReadMasks(inData["fishCollection"].AsArray);
		DragonCollection = ReadMasks(inData["dragonCollection"].AsArray);
		CollectionsRecentlyCompleted = ReadInts(inData["collectionsRecentlyCompleted"].AsArray);
		DragonCollectionsRecentlyCompleted = ReadInts(inData["dragonCollectionsRecentlyCompleted"].AsArray);
		Awakens = inData["awakens"].AsInt;
		AchievementsUnlocked = ReadStrings(inData["achievementsUnlocked"].AsArray);
		AchievementsRecentlyUnlocked = ReadStrings(inData["achievementsRecentlyUnlocked"].AsArray);

		JSONClass owned = inData["decorationsOwned"].AsObject;
		foreach (string tid in owned.keys)
		{
			_decorationsOwned[int.Parse(tid)] = owned[tid].AsInt;
		}

		ZenPondDecorationPlacements = ReadPlacements(inData["decorationsPlaced"].AsArray);
	}

	/// <summary>
	/// A pond's koi, as the server sends them (the player's or a friend's).
	/// </summary>
	public static List<GeneticsClass> ReadFish(JSONArray inData)
	{
		List<GeneticsClass> fishList = new List<GeneticsClass>();
		foreach (JSONNode fish in inData)
		{
			fishList.Add(new GeneticsClass(fish));
		}
		return fishList;
	}

	/// <summary>
	/// A pond's placed decorations ({tid, x, y, z, scale, rotation} each), the player's or a friend's.
	/// </summary>
	public static List<ZenPondDecorationDataClass> ReadPlacements(JSONArray inData)
	{
		List<ZenPondDecorationDataClass> placements = new List<ZenPondDecorationDataClass>();
		foreach (JSONNode placed in inData)
		{
			ZenPondDecorationDataClass data = new ZenPondDecorationDataClass(placed["tid"].AsInt);
			data.x = placed["x"].AsFloat;
			data.y = placed["y"].AsFloat;
			data.z = placed["z"].AsInt;
			data.scale = placed["scale"].AsFloat;
			data.rotationInDegrees = placed["rotation"].AsFloat;
			placements.Add(data);
		}
		return placements;
	}

	private static uint[] ReadMasks(JSONArray inData)
	{
		uint[] masks = new uint[inData.Count];
		for (int i = 0; i < masks.Length; i++)
		{
			masks[i] = uint.Parse(inData[i].Value);
		}
		return masks;
	}

	private static List<int> ReadInts(JSONArray inData)
	{
		List<int> values = new List<int>();
		foreach (JSONNode value in inData)
		{
			values.Add(value.AsInt);
		}
		return values;
	}

	private static List<string> ReadStrings(JSONArray inData)
	{
		List<string> values = new List<string>();
		foreach (JSONNode value in inData)
		{
			values.Add(value.Value);
		}
		return values;
	}

	public UserProfileClass GetFriend(string inUid)
	{
		return FriendsProfiles.Find(friend => friend.Uid == inUid);
	}

	/// <summary>
	/// Drops the friend from the friends and from the friends' ranking, then raises EVENT_FRIEND_DATA_REMOVED.
	/// </summary>
	public void RemoveFriend(string inUid)
	{
		UserProfileClass friend = GameClass.Obj.ServerFriendsData.Find(ranked => ranked.Uid == inUid) ?? GetFriend(inUid);
		FriendsProfiles.RemoveAll(profile => profile.Uid == inUid);
		GameClass.Obj.ServerFriendsData.RemoveAll(ranked => ranked.Uid == inUid);
		if (friend != null && EVENT_FRIEND_DATA_REMOVED != null)
		{
			EVENT_FRIEND_DATA_REMOVED(new FriendDataEventArgs(friend));
		}
	}

	public bool HasKoiPatternBeenAscendedToDragonBefore(int inPatternIndex, int inBaseColourIndex, int inSpotColourIndex)
	{
		return inPatternIndex < DragonCollection.Length &&
			(DragonCollection[inPatternIndex] & (1u << (inBaseColourIndex * 8 + inSpotColourIndex))) != 0;
	}

	/// <summary>
	/// True while more of this decoration are owned than are placed in the pond.
	/// </summary>
	public bool HasMoreDecorationOfType(int inTid)
	{
		int owned;
		_decorationsOwned.TryGetValue(inTid, out owned);
		return owned > ZenPondDecorationPlacements.FindAll(placed => placed.tid == inTid).Count;
	}

	public void IncrementDecorationOwned(int inTid)
	{
		int owned;
		_decorationsOwned.TryGetValue(inTid, out owned);
		_decorationsOwned[inTid] = owned + 1;
	}

	/// <summary>
	/// Takes the placement out of the pond; the decoration stays owned.
	/// </summary>
	public void RemoveDecoration(ZenPondDecorationDataClass inData)
	{
		ZenPondDecorationPlacements.Remove(inData);
	}

	public void UseAwaken()
	{
		Awakens--;
	}

	public void ResetAchievementsRecentlyUnlocked()
	{
		AchievementsRecentlyUnlocked.Clear();
	}
}
