using System.Collections;
using Telbevex.CameraUtilities;
using Telbevex.SpriteDeformerTools;
using UnityEngine;

/// <summary>The Sprite Deformer sample, which no level holds: a 2 x 2 unit sprite whose centre point
/// circles and changes colour, seen by a camera that DragCamera2D pans with a drag (DragFrom to DragTo).</summary>
public static class SpriteDeformerScene
{
    [Scene("SpriteDeformer")]
    public static void Build()
    {
        Kit.Camera().gameObject.AddComponent<DragCamera2D>();
        var sample = Kit.Obj("Deformer").AddComponent<EXAMPLE_createSpriteDeformer>();
        sample.sprite = new Sprite { bounds = new Bounds(Vector3.zero, new Vector3(2, 2, 0)) };
        sample.material = new Material();
        sample.gameObject.AddComponent<DeformerReport>();
        Kit.Obj("DragFrom", null, 2, 0);
        Kit.Obj("DragTo", null, -1, 1);
    }
}

/// <summary>host-only: prints the deformer's centre vertex and colour at 1.5 s, and the camera's
/// position whenever the mouse is released.</summary>
public class DeformerReport : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return new WaitForSeconds(1.5f);
        var mesh = GetComponent<SpriteDeformerStatic>();
        int centre = mesh.vertices.Length - 1;
        Color c = mesh.colors[centre];
        Debug.Log("centre vertex " + mesh.vertices[centre] + " colour " + new Vector3(c.r, c.g, c.b));
    }

    void LateUpdate()
    {
        if (Input.GetMouseButtonUp(0))
            Debug.Log("camera at " + Camera.main.transform.position);
    }
}
