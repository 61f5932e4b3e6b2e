namespace lib.utils
{
	/// <summary>A callback with no arguments.</summary>
	public delegate void BasicCallback();
}
