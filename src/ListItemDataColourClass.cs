using lib.locale;

/// <summary>
/// One colour of a pattern (colour index base*8+spot) and whether the player has collected it as a
/// koi or as a dragon.
/// </summary>
public class ListItemDataColourClass : ListItemDataBaseClass
{
	public enum CollectionStatus
	{
		NONE,
		KOI_COLLECTED,
		DRAGON_COLLECTED
	}

	public ListItemDataColourClass(int inPatternIndex, int inColourIndex, CollectionStatus inStatus)
	{
		PatternIndex = inPatternIndex;
		ColourIndex = inColourIndex;
		CollectStatus = inStatus;
	}

	public int PatternIndex { get; private set; }
	public int ColourIndex { get; private set; }
	public CollectionStatus CollectStatus { get; private set; }

	/// <summary>For example "Colour 3-6: Koi collected".</summary>
	public override string ToString()
	{
		string status;
		switch (CollectStatus)
		{
			case CollectionStatus.DRAGON_COLLECTED:
				status = Loc.T("Dragon collected", "IDS_DRAGON_COLLECTED");
				break;
			case CollectionStatus.KOI_COLLECTED:
				status = Loc.T("Koi collected", "IDS_KOI_COLLECTED");
				break;
			default:
				status = Loc.T("Not collected", "IDS_NOT_COLLECTED");
				break;
		}
		return Loc.T("Colour", "IDS_COLOUR") + " " + (ColourIndex / 8 + 1) + "-" + (ColourIndex % 8 + 1) + ": " + status;
	}
}
