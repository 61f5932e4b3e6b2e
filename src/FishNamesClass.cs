using lib.locale;

/// <summary>
/// Display names of the koi patterns.
/// </summary>
public static class FishNamesClass
{
	/// <summary>For example "Pattern 4" for pattern index 3.</summary>
	public static string PatternName(int inPatternIndex)
	{
		return Loc.T("Pattern", "IDS_PATTERN") + " " + (inPatternIndex + 1);
	}
}
