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
			Vector2 edge = this.point2.spritePosition - this.point1.spritePosition;
			float sqrLength = edge.x * edge.x + edge.y * edge.y;
			// Projection factor clamped to 0..1. For example, an edge from (0,0) to (2,0) and
			// point (3,1) give 6/4 = 1.5, clamped to 1, which returns (2,0).
			float t = Mathf.Clamp01(((point.x - this.point1.spritePosition.x) * edge.x + (point.y - this.point1.spritePosition.y) * edge.y) / sqrLength);
			return this.point1.spritePosition + t * edge;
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
