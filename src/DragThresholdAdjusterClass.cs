/// <summary>
/// Overrides the drag threshold (pixels a touch moves before it counts as a drag) while a screen
/// needs it, and restores the previous value.
/// </summary>
public static class DragThresholdAdjusterClass
{
	private const int DEFAULT_THRESHOLD = 10;

	private static int _threshold = DEFAULT_THRESHOLD;
	private static int _savedThreshold = DEFAULT_THRESHOLD;

	public static void Override(int inThreshold)
	{
		_savedThreshold = _threshold;
		_threshold = inThreshold;
	}

	public static void Restore()
	{
		_threshold = _savedThreshold;
	}
}
