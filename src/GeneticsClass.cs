using SimpleJSON;

/// <summary>
/// One koi of the player's: pattern, colours, experience, boosts and gems.
/// </summary>
public class GeneticsClass
{
	/// <summary>
	/// Base colours; each has 8 bits in a collection mask.
	/// </summary>
	public const int NUMBER_BASE_COLOR = 4;
	/// <summary>
	/// Spot colours: 0-3 common, 4-7 rare.
	/// </summary>
	public const int NUMBER_SPOT_COLOR = 8;

	public enum BoostType
	{
		Speed = 0,
		Size = 1
	}

	private readonly int _fid;
	private readonly int[] _boostSeconds;

	public int ColourBaseIndex { get; private set; }
	public int ColourSpotIndex { get; private set; }
	public int SkinPatternIndex { get; private set; }
	public bool Ascended { get; private set; }
	public int Xp { get; private set; }
	public GemsClass Gems { get; private set; }

	/// <summary>
	/// From the player's data: {"fid", "pattern", "base", "spot", "ascended", "xp", "boosts": [speed, size] seconds left, "gems"}.
	/// </summary>
	public GeneticsClass(JSONNode inData)
	{
		_fid = inData["fid"].AsInt;
		SkinPatternIndex = inData["pattern"].AsInt;
		ColourBaseIndex = inData["base"].AsInt;
		ColourSpotIndex = inData["spot"].AsInt;
		Ascended = inData["ascended"].AsBool;
		Xp = inData["xp"].AsInt;
		JSONArray boosts = inData["boosts"].AsArray;
		_boostSeconds = new int[] { boosts[0].AsInt, boosts[1].AsInt };
		Gems = new GemsClass(inData["gems"]);
	}

	public static bool IsRareColour(int inSpotColourIndex)
	{
		return inSpotColourIndex >= 4;
	}

	/// <summary>
	/// Seconds the boost has left now (its time counts down from the game's start).
	/// </summary>
	public int GetBoostSeconds(int inBoostType)
	{
		int left = _boostSeconds[inBoostType] - (int)GameClass.Obj.ElapsedTimeInSecondsSinceGameStart;
		return left > 0 ? left : 0;
	}

	/// <summary>
	/// The fish as the server reads it, with no quotes: fid|pattern|base|spot|ascended|xp|gems.
	/// </summary>
	public string ToFullString()
	{
		return _fid + "|" + SkinPatternIndex + "|" + ColourBaseIndex + "|" + ColourSpotIndex + "|" + (Ascended ? 1 : 0) + "|" + Xp + "|" + Gems;
	}
}
