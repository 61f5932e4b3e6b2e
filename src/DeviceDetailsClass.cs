/// <summary>
/// Details of the device the game runs on.
/// </summary>
public class DeviceDetailsClass
{
	private static DeviceDetailsClass _obj;

	public static DeviceDetailsClass Obj
	{
		get
		{
			if (_obj == null)
			{
				_obj = new DeviceDetailsClass();
			}
			return _obj;
		}
	}

	/// <summary>
	/// Scale of the art set in use against the 1x art; the placeholder art here is 1x.
	/// </summary>
	public float ContentScaleFactor { get; private set; } = 1f;
}
