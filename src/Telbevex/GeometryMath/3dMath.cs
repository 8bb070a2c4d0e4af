/*
 * Stateless geometry helpers: a plane built from a position and rotation that intersects rays and
 * expresses points in its own axes, closest points on 3D lines and segments, a signed 2D angle
 * from 0 to 360, and a point-in-polygon test.
 */
using UnityEngine;
namespace Telbevex.GeometryMath
{
	public struct Plane3d
	{
		public Plane3d(Vector3 position, Quaternion rotation)
		{
			this.position = position;
			this.normal = rotation * Vector3.forward;
			this.upAxis = rotation * Vector3.up;
			this.rightAxis = rotation * Vector3.right;
		}

		public Vector3 rayCast(Ray ray)
		{
			// Solves for d so that origin + d·direction lies on the plane; a ray parallel to the
			// plane makes the divisor zero.
			float d = -Vector3.Dot(ray.origin - this.position, this.normal) / Vector3.Dot(ray.direction, this.normal);
			return ray.origin + ray.direction * d;
		}

		public Vector3 globalToLocal(Vector3 globalPosition)
		{
			Vector3 offset = globalPosition - this.position;
			return new Vector3(Vector3.Dot(offset, this.rightAxis), Vector3.Dot(offset, this.upAxis), Vector3.Dot(offset, this.normal));
		}

		public Vector3 position;

		public Vector3 normal;

		public Vector3 upAxis;

		public Vector3 rightAxis;
	}

	public class Line3d
	{
		public static Vector3 closestPointInLine(Vector3 point, Vector3 lineStart, Vector3 lineEnd)
		{
			Vector3 direction = lineEnd - lineStart;
			float d = Vector3.Dot(point - lineStart, direction);
			float sqrLength = direction.sqrMagnitude;
			// For a zero-length line d stays at its dot product, which is 0, so lineStart is
			// returned.
			if (sqrLength > 0f) d /= sqrLength;
			return lineStart + direction * d;
		}

		public static Vector3 closestPointInSegment(Vector3 point, Vector3 lineStart, Vector3 lineEnd)
		{
			Vector3 direction = lineEnd - lineStart;
			float sqrLength = direction.sqrMagnitude;
			float d = Mathf.Clamp01(sqrLength > 0f ? Vector3.Dot(point - lineStart, direction) / sqrLength : Vector3.Dot(point - lineStart, direction));
			return lineStart + direction * d;
		}
	}

	public static class Vector2Utillites
	{
		public static float AngleFromTo(Vector2 from, Vector2 to)
		{
			float angle = Vector2.Angle(from, to);
			// A positive z means a counter-clockwise turn, which is mapped to 360 minus the angle;
			// for example, right to up gives 90 and returns 270.
			if (Vector3.Cross(from, to).z > 0f)
			{
				angle = 360f - angle;
			}
			return angle;
		}
	}

	public class Polygon
    {
		public static bool isBelong(Vector2[] polyPoints, Vector2 point)
		{
			int count = polyPoints.Length;
			int prev = count - 1;
			bool result = false;
			for (int i = 0; i < count; i++)
			{
				// Even-odd rule: each edge that crosses the point's horizontal line to the left of
				// the point flips the result. The half-open y test counts a shared vertex only
				// once.
				if ((polyPoints[i].y <= point.y && point.y < polyPoints[prev].y) || (polyPoints[prev].y <= point.y && point.y < polyPoints[i].y))
				{
					if (point.x > (polyPoints[prev].x - polyPoints[i].x) * (point.y - polyPoints[i].y) / (polyPoints[prev].y - polyPoints[i].y) + polyPoints[i].x)
					{
						result = !result;
					}
				}
				prev = i;
			}
			return result;
		}
    }
}
