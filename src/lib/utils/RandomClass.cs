namespace lib.utils
{
	/// <summary>
	/// A seeded pseudo-random generator: the same seed gives the same sequence.
	/// </summary>
	public class RandomClass
	{
		uint _state = 1;

		public void SetSeed(uint inSeed)
		{
			_state = inSeed;
		}

		/// <summary>A whole number from inMin to inMax, both included.</summary>
		public int GetIntegerRange(int inMin, int inMax)
		{
			if (inMax <= inMin)
			{
				return inMin;
			}
			ulong span = (ulong)((long)inMax - inMin + 1);
			return (int)(inMin + (long)(NextUInt() % span));
		}

		uint NextUInt()
		{
			// Linear congruential step; the high half is the better mixed part
			_state = _state * 1664525u + 1013904223u;
			return (_state >> 16) | (_state << 16);
		}
	}
}
