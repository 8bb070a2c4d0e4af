/*
 * A serializable segment between two SpritePoints that can find its nearest point to a given
 * position and tell whether a point is one of its ends.
 */
using System;
using UnityEngine;
namespace Telbevex.SpriteDeformerTools
{
	[Serializable]
	public class Edge
	{
		public Edge(SpritePoint p1, SpritePoint p2)
		{
			this.point1 = p1;
			this.point2 = p2;
		}

		public Vector2 GetClosest(Vector2 point)
		{
			Vector2 vector = this.point2.spritePosition - this.point1.spritePosition;
			float num = vector.x * vector.x + vector.y * vector.y;
			// Projection factor clamped to 0..1. For example, an edge from (0,0) to (2,0) and
			// point (3,1) give 6/4 = 1.5, clamped to 1, which returns (2,0).
			float num2 = Mathf.Clamp01(((point.x - this.point1.spritePosition.x) * vector.x + (point.y - this.point1.spritePosition.y) * vector.y) / num);
			return this.point1.spritePosition + num2 * vector;
		}

		public bool ContainsPoint(SpritePoint p)
		{
			// Compares references, not positions.
			return (object)p == (object)this.point1 || (object)p == (object)this.point2;
		}

		public SpritePoint point1;

		public SpritePoint point2;
	}
}
