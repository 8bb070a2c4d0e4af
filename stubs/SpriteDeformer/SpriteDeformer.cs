// Stand-in for the Sprite Deformer asset's SpritePoint and SpriteDeformerStatic
// (Telbevex.SpriteDeformerTools); not the real asset. A deformer keeps points at normalised sprite
// positions ((0,0) bottom-left, (1,1) top-right) with an offset and a colour each, and computes one
// mesh vertex and one vertex colour per point. There is no renderer: the mesh is the two arrays.
using System.Collections.Generic;
using UnityEngine;

namespace Telbevex.SpriteDeformerTools
{
    public class SpritePoint
    {
        public SpritePoint(float x, float y)
        {
            spritePosition = new Vector2(x, y);
        }

        public Vector2 spritePosition;

        // Displacement of the vertex from spritePosition, in the same normalised units.
        public Vector2 offset2d { get; set; }

        public Color color = Color.white;
    }

    public class SpriteDeformerStatic : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public Material material { get; set; }
        public Bounds bounds { get; set; }

        public List<SpritePoint> points = new List<SpritePoint>();

        // The mesh: vertex i (local position) and colour i belong to points[i].
        public Vector3[] vertices = new Vector3[0];
        public Color[] colors = new Color[0];

        public bool dirty_offset;
        public bool dirty_color;

        // The four corners of the sprite rectangle.
        public void SetRectanglePoints()
        {
            points.Clear();
            AddPoint(new SpritePoint(0, 1), false);
            AddPoint(new SpritePoint(0, 0), false);
            AddPoint(new SpritePoint(1, 1), false);
            AddPoint(new SpritePoint(1, 0), false);
        }

        // autoOffset is not modelled: a new point starts with no offset.
        public void AddPoint(SpritePoint point, bool autoOffset)
        {
            points.Add(point);
            dirty_offset = true;
            dirty_color = true;
        }

        public Vector2 SpritePositionToLocal(Vector2 position)
        {
            Bounds b = sprite.bounds;
            return new Vector2(b.min.x + position.x * b.size.x, b.min.y + position.y * b.size.y);
        }

        public void UpdateMeshImmediate()
        {
            if (vertices.Length != points.Count)
            {
                vertices = new Vector3[points.Count];
                colors = new Color[points.Count];
            }
            for (int i = 0; i < points.Count; i++)
            {
                vertices[i] = SpritePositionToLocal(points[i].spritePosition + points[i].offset2d);
                colors[i] = points[i].color;
            }
            dirty_offset = false;
            dirty_color = false;
        }

        private void Update()
        {
            if (dirty_offset || dirty_color)
                UpdateMeshImmediate();
        }
    }
}
