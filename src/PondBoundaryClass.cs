/// <summary>
/// The ring at the zen pond's edge. Its scale is the share of the current pond radius it has
/// grown to: 1 once the pond has finished growing. Nothing is drawn, so its size only lives in
/// the pond's radius.
/// </summary>
public class PondBoundaryClass : EasyMonoBehaviour
{
	public void Initialise()
	{
		scaleXY = 1;
	}

	/// <summary>
	/// Sets the ring for pond size inPondSizeIndex (inValues: its radius and the width of its edge
	/// sprite, in world units); it is fully grown at once.
	/// </summary>
	public void RunTimeReset( int inPondSizeIndex, int[] inValues )
	{
		scaleXY = 1;
	}
}
