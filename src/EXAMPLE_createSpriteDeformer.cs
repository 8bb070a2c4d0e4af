/*
 * Builds a deformable sprite at runtime from rectangle corner points plus a centre point. Each
 * frame it swings the centre point around a circle of radius 0.3 and shifts its colour between
 * blue and red.
 */
using UnityEngine;
using Telbevex.SpriteDeformerTools;

public class EXAMPLE_createSpriteDeformer : MonoBehaviour {

	//SPRITE DEFORMER
	public Sprite sprite;
	public Material material;

	//SPRITE DEFORMER STATIC
	SpriteDeformerStatic mySprite;
	SpritePoint centerPoint;

	void Start () {
		//CREATE SPRITE DEFORMER
		mySprite = gameObject.AddComponent<SpriteDeformerStatic>();
		mySprite.sprite = sprite;
		mySprite.material = material;

		//SETUP POINTS
		mySprite.SetRectanglePoints();
		//add center point
		centerPoint = new SpritePoint(0.5f, 0.5f);
		mySprite.AddPoint(centerPoint, false);//<--- don't update the mesh here, it is updated once at the end

		//SET SPRITE BOUNDS
		Bounds spriteBounds = mySprite.bounds;
		// Grows the bounds to enclose the local position of every point, corners and centre alike.
		foreach (SpritePoint pt in mySprite.points)
			spriteBounds.Encapsulate(mySprite.SpritePositionToLocal(pt.spritePosition));
		mySprite.bounds = spriteBounds;

		//UPDATE VERTICES
		mySprite.UpdateMeshImmediate();//<--- update the mesh once when everything is set

	}

	//move point around local point 0.5f, 0.5f (center of sprite)
	void Update () {

		//THIS LINE MOVES POINT AROUND PIVOT POINT IN LOCAL VECTOR2
		centerPoint.offset2d = (new Vector3(Mathf.Cos(Time.time), Mathf.Sin(Time.time))*0.3f);

		//mark offsets dirty so the mesh picks up the change
		mySprite.dirty_offset = true;

		//also for color fun
		float colorLerp = Mathf.PingPong(Time.time, 1f);
		// PingPong runs from 0 to 1 and back every two seconds; for example, at time 1.5 the lerp
		// factor is 0.5, halfway between blue and red.
		centerPoint.color = Color.Lerp(Color.blue, Color.red, colorLerp);
		mySprite.dirty_color = true;
    }
}
