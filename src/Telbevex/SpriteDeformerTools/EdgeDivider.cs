/*
 * Pairs a position with the Edge it belongs to; the empty constructor leaves both unset.
 */
using UnityEngine;
using Telbevex.GeometryMath;
namespace Telbevex.SpriteDeformerTools
{
	public class EdgeDivider
	{
		public Edge edge;

		public Vector2 position;

		public EdgeDivider()
		{
		}

		public EdgeDivider(Vector2 position, Edge edge)
		{
			this.position = position;
			this.edge = edge;
		}
	}
}
