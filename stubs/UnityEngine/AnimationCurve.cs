// Stand-in for UnityEngine.AnimationCurve and Keyframe: keys and Evaluate (cubic Hermite between keys).
namespace UnityEngine
{
	public partial struct Keyframe
	{
		public Keyframe(float inTime, float inValue, float inInTangent, float inOutTangent)
		{
			time = inTime;
			value = inValue;
			inTangent = inInTangent;
			outTangent = inOutTangent;
		}

		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
	}

	public partial class AnimationCurve
	{
		private Keyframe[] _keys;

		public AnimationCurve(params Keyframe[] inKeys)
		{
			keys = inKeys;
		}

		/// <summary>
		/// A copy of the keys, ordered by time.
		/// </summary>
		public Keyframe[] keys
		{
			get { return (Keyframe[])_keys.Clone(); }
			set
			{
				_keys = (Keyframe[])value.Clone();
				System.Array.Sort(_keys, (a, b) => a.time.CompareTo(b.time));
			}
		}

		public int length { get { return _keys.Length; } }

		/// <summary>
		/// Hermite between the two keys around inTime (out tangent of the first, in tangent of the second);
		/// before the first key or after the last the end value holds; an infinite tangent steps.
		/// </summary>
		public float Evaluate(float inTime)
		{
			if (_keys.Length == 0)
			{
				return 0;
			}
			if (inTime <= _keys[0].time)
			{
				return _keys[0].value;
			}
			for (int i = 1; i < _keys.Length; i++)
			{
				Keyframe k1 = _keys[i];
				if (inTime < k1.time)
				{
					Keyframe k0 = _keys[i - 1];
					if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
					{
						return k0.value;
					}
					float dt = k1.time - k0.time;
					float s = (inTime - k0.time) / dt;
					float s2 = s * s;
					float s3 = s2 * s;
					return (2 * s3 - 3 * s2 + 1) * k0.value
						+ (s3 - 2 * s2 + s) * dt * k0.outTangent
						+ (-2 * s3 + 3 * s2) * k1.value
						+ (s3 - s2) * dt * k1.inTangent;
				}
			}
			return _keys[_keys.Length - 1].value;
		}
	}
}
