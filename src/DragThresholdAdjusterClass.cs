using UnityEngine.EventSystems;

/// <summary>
/// Overrides the drag threshold (pixels a touch moves before it counts as a drag) while a screen
/// needs it, and restores the previous value.
/// </summary>
public static class DragThresholdAdjusterClass
{
	private static int _previousThreshold;

	public static void Override(int inThreshold)
	{
		_previousThreshold = EventSystem.current.pixelDragThreshold;
		EventSystem.current.pixelDragThreshold = inThreshold;
	}

	public static void Restore()
	{
		EventSystem.current.pixelDragThreshold = _previousThreshold;
	}
}
