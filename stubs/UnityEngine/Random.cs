// Stand-in for UnityEngine.Random: random numbers.
namespace UnityEngine
{
	public partial class Random
	{
		private static readonly System.Random _random = new System.Random();

		/// <summary>
		/// In [0, 1].
		/// </summary>
		public static float value
		{
			get { return (float)_random.NextDouble(); }
		}

		public static float Range(float inMinInclusive, float inMaxInclusive)
		{
			return inMinInclusive + (inMaxInclusive - inMinInclusive) * value;
		}

		/// <summary>
		/// In [min, max); min when max is not above min.
		/// </summary>
		public static int Range(int inMinInclusive, int inMaxExclusive)
		{
			return inMaxExclusive <= inMinInclusive ? inMinInclusive : _random.Next(inMinInclusive, inMaxExclusive);
		}
	}
}
