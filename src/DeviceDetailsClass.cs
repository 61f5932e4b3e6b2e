/// <summary>
/// Details of the device the game runs on.
/// </summary>
public class DeviceDetailsClass
{
	public static DeviceDetailsClass Obj { get; } = new DeviceDetailsClass();

	/// <summary>
	/// Scale of the art set in use against the 1x art; the placeholder art here is 1x.
	/// </summary>
	public float ContentScaleFactor { get; } = 1f;
}
