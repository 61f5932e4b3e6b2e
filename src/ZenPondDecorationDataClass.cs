/// <summary>
/// One decoration placed in a zen pond: its type, position, depth index, scale and rotation.
/// </summary>
public class ZenPondDecorationDataClass
{
	private const float DEG_TO_RAD = (float)System.Math.PI / 180f;

	public int tid;
	public float x;
	public float y;
	public int z;
	public float scale = 1;
	public float rotationInDegrees;

	public ZenPondDecorationDataClass( int inTid )
	{
		tid = inTid;
	}

	public ZenPondDecorationDataClass( ZenPondDecorationDataClass inOther )
	{
		tid = inOther.tid;
		x = inOther.x;
		y = inOther.y;
		z = inOther.z;
		scale = inOther.scale;
		rotationInDegrees = inOther.rotationInDegrees;
	}

	/// <summary>
	/// The same angle in radians: setting it sets rotationInDegrees.
	/// </summary>
	public float rotationInRadians
	{
		get { return rotationInDegrees * DEG_TO_RAD; }
		set { rotationInDegrees = value / DEG_TO_RAD; }
	}
}
