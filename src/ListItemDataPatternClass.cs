using lib.locale;
using lib.utils;

/// <summary>
/// A pattern's common or rare colour collection: the pattern index and the mask of its collected
/// colours (bit base*8+spot; common spots 0-3, rare spots 4-7).
/// </summary>
public class ListItemDataPatternClass : ListItemDataBaseClass
{
	private const uint COMMON_BITS = 0x0F0F0F0Fu;
	private const uint RARE_BITS = 0xF0F0F0F0u;

	private readonly bool _recentlyCompleted;

	public ListItemDataPatternClass(int inIndex, uint inPatternMask, bool inRare, bool inRecentlyCompleted)
	{
		Index = inIndex;
		PatternMask = inPatternMask;
		Rare = inRare;
		_recentlyCompleted = inRecentlyCompleted;
	}

	public int Index { get; private set; }
	public uint PatternMask { get; private set; }
	public bool Rare { get; private set; }

	/// <summary>For example "Pattern 3 (Rare) 5/16 New!".</summary>
	public override string ToString()
	{
		int collected = Common.NumberOfSetBits(PatternMask & (Rare ? RARE_BITS : COMMON_BITS));
		string text = FishNamesClass.PatternName(Index) + " (" + (Rare ? Loc.T("Rare", "IDS_RARE") : Loc.T("Common", "IDS_COMMON")) + ") "
			+ collected + "/" + (GeneticsClass.NUMBER_BASE_COLOR * (Rare ? GeneticsClass.NUMBER_SPOT_COLOR - 4 : 4));
		return _recentlyCompleted ? text + " " + Loc.T("New!", "IDS_NEW") : text;
	}
}
