/*
 * A mutable 2D vector whose arithmetic methods change the instance in place and return it for
 * chaining, plus static helpers for distance, angle conversion and line intersection. The length
 * property caches its square root and recomputes it only when x or y has changed since the last
 * read.
 */
using System;
using UnityEngine;

namespace lib.utils
{
	public class Vec2
	{
		public float x;
		public float y;

		public Vec2( float inX = 0, float inY = 0 )
		{
			x = inX;
			y = inY;
		}

		// static functions

		public static float Distance( Vec2 v1, Vec2 v2 )
		{
			float dx = v1.x - v2.x;
			float dy = v1.y - v2.y;

			return Mathf.Sqrt( dx * dx + dy * dy );
		}

		public Vec2 Copy( Vec2 otherVector )
		{
			x = otherVector.x;
			y = otherVector.y;
			return this;
		}

		public Vec2 CopyAndNormalize( Vec2 otherVector )
		{
			// A zero-length source gives (0,0) instead of dividing by zero.
			float otherLength = otherVector.length;
			if (otherLength > 0)
			{
				x = otherVector.x / otherLength;
				y = otherVector.y / otherLength;
			}
			else
			{
				x = 0;
				y = 0;
			}
			return this;
		}

		// functions
		public Vec2 Set( float inX, float inY )
		{
			x = inX;
			y = inY;
			return this;
		}

		public Vec2 Set( Vector2 inVector )
		{
			x = inVector.x;
			y = inVector.y;
			return this;
		}

		public Vec2 Inverse()
		{
			x = -x;
			y = -y;
			return this;
		}

		public Vec2 Sum( Vec2 otherVector )
		{
			x += otherVector.x;
			y += otherVector.y;
			return this;
		}

		public Vec2 Sum( Vector2 otherVector )
		{
			x += otherVector.x;
			y += otherVector.y;
			return this;
		}

		public Vec2 Sum( float inX, float inY )
		{
			x += inX;
			y += inY;
			return this;
		}

		public Vec2 Subtract( Vec2 otherVector )
		{
			x -= otherVector.x;
			y -= otherVector.y;
			return this;
		}

		public Vec2 Subtract( Vector2 otherVector )
		{
			x -= otherVector.x;
			y -= otherVector.y;
			return this;
		}

		public Vec2 Subtract( float inX, float inY )
		{
			x -= inX;
			y -= inY;
			return this;
		}

		public Vec2 Scale( float number )
		{
			x *= number;
			y *= number;
			return this;
		}

		// properties
		public float length
		{
			// The cache fields all start at zero, which matches a zero vector, so the cache is
			// already correct after construction.
			get
			{
				// check cache
				if (_oldX != x ||
				    _oldY != y)
				{
					_oldX = x;
					_oldY = y;
					_length = Mathf.Sqrt( x * x + y * y );
				}

				return _length;
			}
		}

		public float lengthSquared
		{
			get
			{
				return x * x + y * y;
			}
		}

		public float AngleInRadians
		{
			get
			{
				float angle = Mathf.Atan2( y, x );
				// Atan2 returns values from -π to π, and adding 2π maps the result into [0, 2π).
				// For example, (0,-1) gives 3π/2.
				if (angle < 0)
				{
					angle += Mathf.PI * 2f;
				}
				return angle;
			}
		}

		public float AngleInDegrees
		{
			get
			{
				float angle = Mathf.Atan2( y, x );
				if (angle < 0)
				{
					angle += Mathf.PI * 2f;
				}
				return angle * Mathf.Rad2Deg;
			}
		}

		public float Dot( Vec2 otherVector )
		{
			return x * otherVector.x + y * otherVector.y;
		}

		// RETURN ANGLE IN RADIANS
		public float AngleBetween( Vec2 otherVector )
		{
			float angle;
			// The sign of the cross product's z picks the direction, with zero counted as
			// positive, and Acos of the clamped cosine gives the size. Example: (1,0) to (0,1)
			// gives cross 1 and dot 0, so +π/2. A zero-length vector on either side gives 0.
			float num = x * otherVector.y - y * otherVector.x;
			float signOfZ = (num < 0F ? -1F : 1F);
			float d = length * otherVector.length;
			if (d > 0)
			{
				angle = signOfZ * Mathf.Acos( Mathf.Clamp( Dot( otherVector ) / d, -1, 1 ) );
				if (float.IsNaN( angle ))
				{
					throw new Exception( "AngleBetween: This function should NOT return NaN !!" );
				}
			}
			else
			{
				angle = 0;
			}
			return angle;
		}

		public float AngleBetweenInDegrees( Vec2 otherVector )
		{
			return AngleBetween( otherVector ) * Mathf.Rad2Deg;
		}

		/// <summary>
		/// Returns the angle, in radians, between this instance and otherVector.
		/// </summary>
		/// <remarks>The returned angle is constrained between -PI and PI</remarks>
		/// <param name="otherVector"></param>
		/// <returns></returns>
		public float RangedAngleBetween( Vec2 otherVector )
		{
			float otherAngle = Mathf.Atan2( otherVector.y, otherVector.x );
			float thisAngle = Mathf.Atan2( y, x );

			// The order is this angle minus the other, the reverse of AngleBetween, so (1,0)
			// against (0,1) gives -π/2. The loops then wrap the difference into [-π, π].
			float angBetween = thisAngle - otherAngle;

			while (angBetween > Mathf.PI) angBetween -= Mathf.PI * 2f;
			while (angBetween < -Mathf.PI) angBetween += Mathf.PI * 2f;

			return angBetween;
		}

		public Vec2 Normalize()
		{
			float len = length;
			if (len > 0)
			{
				x /= len;
				y /= len;
			}
			else
			{
				x = 0;
				y = 0;
			}

			return this;
		}

		public Vec2 CopyNormalLeftAndNormalize( Vec2 otherVector )
		{
			// Takes (y, -x) of the source, so (1,0) becomes (0,-1), then scales it to unit length.
			// A zero source gives (0,0).
			x = otherVector.y;
			y = -otherVector.x;
			float len = length;
			if (len > 0)
			{
				x /= len;
				y /= len;
			}
			else
			{
				x = 0;
				y = 0;
			}
			return this;
		}

		public void PolarToCartesian( float inLength, float angleInRadians )
		{
			x = inLength * Mathf.Cos( angleInRadians );
			y = inLength * Mathf.Sin( angleInRadians );
		}

		public Vec2 rotate( float angleInRadians )
		{
			float sin = Mathf.Sin( angleInRadians );
			float cos = Mathf.Cos( angleInRadians );
			// The originals are kept because x is overwritten before y is computed. Positive
			// angles turn counterclockwise, so (1,0) rotated by π/2 gives about (0,1).
			float xStore = x;
			float yStore = y;
			x = xStore * cos - yStore * sin;
			y = xStore * sin + yStore * cos;

			return this;
		}

		// ROTATE VECTOR ABOUT INPUT PIVOT
		public void RotateAboutPosition( Vec2 inPivot, float angleInRadians )
		{
			x -= inPivot.x;
			y -= inPivot.y;
			rotate( angleInRadians );
			x += inPivot.x;
			y += inPivot.y;
		}

		public static float RadianToDegree( float inRad )
		{
			return inRad * Mathf.Rad2Deg;
		}

		public static float DegreeToRadian( float inDegree )
		{
			return inDegree / Mathf.Rad2Deg;
		}

		public static Vec2 CheckLineIntersection( Vec2 A, Vec2 B, Vec2 E, Vec2 F, bool as_seg = true )
		{
			float a1, a2, b1, b2, c1, c2; // Coefficients of line eqns.
			float denom;                  // Intermediate values
			Vec2 returnValue;

			// Each line is written as a·x + b·y + c = 0 from its two points.
			a1 = B.y - A.y;
			b1 = A.x - B.x;
			c1 = B.x * A.y - A.x * B.y;

			a2 = F.y - E.y;
			b2 = E.x - F.x;
			c2 = F.x * E.y - E.x * F.y;

			denom = a1 * b2 - a2 * b1;
			// A zero determinant means the lines are parallel or coincident.
			if (denom == 0) return null;

			// Solved with Cramer's rule. Example: A(0,0), B(2,0), E(1,-1) and F(1,1) give denom 4
			// and the point (1,0).
			returnValue = new Vec2( (b1 * c2 - b2 * c1) / denom, (a2 * c1 - a1 * c2) / denom );
			if (as_seg)
			{
				// A point on the line that is no farther from either endpoint than the segment is
				// long lies between them. Failing any of the four checks returns null.
				if (Mathf.Pow( returnValue.x - B.x, 2 ) + Mathf.Pow( returnValue.y - B.y, 2 ) > Mathf.Pow( A.x - B.x, 2 ) + Mathf.Pow( A.y - B.y, 2 ))
					return null;
				if (Mathf.Pow( returnValue.x - A.x, 2 ) + Mathf.Pow( returnValue.y - A.y, 2 ) > Mathf.Pow( A.x - B.x, 2 ) + Mathf.Pow( A.y - B.y, 2 ))
					return null;
				if (Mathf.Pow( returnValue.x - F.x, 2 ) + Mathf.Pow( returnValue.y - F.y, 2 ) > Mathf.Pow( E.x - F.x, 2 ) + Mathf.Pow( E.y - F.y, 2 ))
					return null;
				if (Mathf.Pow( returnValue.x - E.x, 2 ) + Mathf.Pow( returnValue.y - E.y, 2 ) > Mathf.Pow( E.x - F.x, 2 ) + Mathf.Pow( E.y - F.y, 2 ))
					return null;
			}
			return returnValue;
		}

		public bool IsEqual( Vec2 inV )
		{
			return x == inV.x && y == inV.y;
		}

		public void InterpTo( Vec2 inTarget, float inDeltaTime, float inInterpSpeed )
		{
			if (inInterpSpeed <= 0)
			{
				Set( inTarget.x, inTarget.y );
				return;
			}

			float dX = inTarget.x - x;
			float dY = inTarget.y - y;
			float distSq = dX * dX + dY * dY;
			// Snaps to the target once the squared distance is under 0.001, about 0.032 units, and
			// does so at once when speed is zero or below.
			if (distSq < 0.001)
			{
				Set( inTarget.x, inTarget.y );
				return;
			}

			// Moves a fraction of the remaining gap equal to speed × dt, clamped to [0, 1], so the
			// approach slows near the target. Example: from (0,0) toward (10,0) with speed 5 and
			// dt 0.1, the vector moves to (5,0).
			float deltaMove = inInterpSpeed * inDeltaTime;
			if (deltaMove < 0f)
			{
				deltaMove = 0;
			}
			else if (deltaMove > 1f)
			{
				deltaMove = 1f;
			}
			x = x + (dX * deltaMove);
			y = y + (dY * deltaMove);
			return;
		}

		public override string ToString()
		{
			// "F" uses the culture's default precision, normally two decimals.
			return "(" + x.ToString( "F" ) + "," + y.ToString( "F" ) + ")";
		}

		public string ToFullString()
		{
			return "(" + x + "," + y + ")";
		}

		private float _oldX;
		private float _oldY;
		private float _length;
	}
}
