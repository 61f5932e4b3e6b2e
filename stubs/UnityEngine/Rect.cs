// Stand-in for UnityEngine.Rect: a rectangle given by its corner (x, y) and size.
namespace UnityEngine
{
	public partial struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float inX, float inY, float inWidth, float inHeight)
		{
			x = inX;
			y = inY;
			width = inWidth;
			height = inHeight;
		}

		public Vector2 size { get { return new Vector2(width, height); } }
	}
}
