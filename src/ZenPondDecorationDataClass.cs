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

	private float _rotationInDegrees;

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
		_rotationInDegrees = inOther._rotationInDegrees;
	}

	/// <summary>
	/// Degrees and radians are one stored angle, so setting either changes both.
	/// </summary>
	public float rotationInDegrees
	{
		get { return _rotationInDegrees; }
		set { _rotationInDegrees = value; }
	}

	public float rotationInRadians
	{
		get { return _rotationInDegrees * DEG_TO_RAD; }
		set { _rotationInDegrees = value / DEG_TO_RAD; }
	}
}
