/// <summary>
/// Overrides the drag threshold (pixels a touch moves before it counts as a drag) while a screen
/// needs it, and restores the previous value. Here touches come as taps, never drags, so there is
/// no threshold to change.
/// </summary>
public static class DragThresholdAdjusterClass
{
	public static void Override(int inThreshold)
	{
	}

	public static void Restore()
	{
	}
}
