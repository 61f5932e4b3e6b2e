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

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public Vector2 size { get { return new Vector2(width, height); } }
		public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } }

		public override string ToString()
		{
			return "(x:" + x.ToString("F2") + ", y:" + y.ToString("F2") + ", width:" + width.ToString("F2") + ", height:" + height.ToString("F2") + ")";
		}
	}
}
