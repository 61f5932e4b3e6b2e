using SimpleJSON;

/// <summary>
/// The awards list: one row per award of the game services data (the CDN file DATA_FILE), in its
/// order, marked when the player has unlocked it.
/// </summary>
public class ListCollectionAchievementsClass : ListCollectionBaseClass
{
	public const string DATA_FILE = "gameservicesdata.json";

	private static JSONArray _awards = new JSONArray();

	/// <summary>Takes the awards from the game services data file, {"achievements": [{"id", "name", "description"}, ...]}.</summary>
	public static void SetGameServicesData(JSONNode inData)
	{
		_awards = inData["achievements"].AsArray;
	}

	/// <summary>Shows the award at inDisplayIndex in that row (made if needed); false when there is no such award.</summary>
	public bool AddAchievementByDisplayIndex(int inDisplayIndex)
	{
		if (inDisplayIndex >= _awards.Count)
		{
			return false;
		}

		AwardData data = new AwardData(_awards[inDisplayIndex]);
		if (inDisplayIndex < Count)
		{
			ReplaceData(inDisplayIndex, data);
			ShowItem(inDisplayIndex);
		}
		else
		{
			AddNewItem<ListItemBaseClass>(data);
		}
		return true;
	}

	private class AwardData : ListItemDataBaseClass
	{
		private readonly string _name;
		private readonly string _description;
		private readonly bool _unlocked;

		public AwardData(JSONNode inAward)
		{
			_unlocked = GameClass.Obj.GameData.AchievementsUnlocked.Contains(inAward["id"].Value);
			_name = lib.locale.Loc.T(inAward["name"].Value, inAward["id"].Value + "_NAME");
			_description = lib.locale.Loc.T(inAward["description"].Value, inAward["id"].Value + "_DESCRIPTION");
		}

		/// <summary>For example "Clones: Clone a koi. (unlocked)"</summary>
		public override string ToString()
		{
			return _name + ": " + _description + (_unlocked ? " " + lib.locale.Loc.T("(unlocked)", "IDS_AWARD_UNLOCKED") : string.Empty);
		}
	}
}
