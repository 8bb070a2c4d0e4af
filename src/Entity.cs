/*
 * Configures one part for four player types: a scale, a position offset and a rotation offset per
 * type, chosen by the PlayerType on the given EntityPlayer's PlayerController. Start records the
 * object and its name, finds the two leg children by name for leg parts, and finds a child named
 * EntityBloom whose Animator drives a highlight.
 */
using UnityEngine;

public class Entity : MonoBehaviour
{

	public bool forPepa;
	public bool forGeorge;
	public bool forMama;
	public bool forPApa;
	public EntityPart currentPart;
	[HideInInspector]
	public bool reserved;
	[HideInInspector]
	public bool isWantedEntityGotten;

	public float scalePepa = 1.0f;
	public float scaleGeorge = 1.0f;
	public float scaleMama = 1.0f;
	public float scalePApa = 1.0f;

	public float scaleForCloud = 1.0f;


	public Vector2 delta_Pepa_BodyClothPos;
	public Vector2 delta_George_BodyClothPos;
	public Vector2 delta_Mama_BodyClothPos;
	public Vector2 delta_PApa_BodyClothPos;

	public Vector3 delta_Pepa_BodyRot;
	public Vector3 delta_George_BodyRot;
	public Vector3 delta_Mama_BodyRot;
	public Vector3 delta_PApa_BodyRot;

	[HideInInspector]
	public string entityName;

	[HideInInspector]
	public GameObject goResourceCurrentEntity;

	public Vector2 deltaPosCloud;
	public float angleRotationCloud;

	[HideInInspector]
	public Transform leg1;
	[HideInInspector]
	public Transform leg2;
	private Animator EntityBloom;

	void Start ()
	{
		goResourceCurrentEntity = gameObject;
		entityName = name;

		if (currentPart == EntityPart.Leg) {

			// Searches all descendants, inactive ones included; if a name occurs twice, the last
			// match wins.
			foreach (Transform t in GetComponentsInChildren<Transform> (true)) {
				if (t.name == "Leg_r") {
					leg1 = t;
				} else if (t.name == "Leg_l") {
					leg2 = t;
				}
			}
		

		}

		// EntityBloom stays null when no child has that name, so the two bloom methods need such a
		// child to exist.
		foreach (Transform t in GetComponentsInChildren<Transform> (true)) {
			if (t.name == "EntityBloom") {
				EntityBloom = t.GetComponent<Animator> ();
			}
		}
	}

	public void TurnONBloom ()
	{
		EntityBloom.SetBool ("bloom", true);
	}

	/// <summary>
	/// Clears the animator flag and then hides the whole bloom object.
	/// </summary>
	public void TurnOFFBloom ()
	{
		EntityBloom.SetBool ("bloom", false);
		EntityBloom.gameObject.SetActive (false);
	}


	public void LegOrderWorker ()
	{
	}


	/// <summary>
	/// Returns the scale multiplier for the player's type; the other type and any unlisted type get
	/// 1.
	/// </summary>
	public float GetTargetScaleKoef (EntityPlayer _EntityPlayer)
	{
		PlayerType playerType = _EntityPlayer.GetComponent<PlayerController> ().playerType;

		switch (playerType) {
		case PlayerType.pEpa:
			return scalePepa;
		case PlayerType.george:
			return scaleGeorge;
		case PlayerType.mama:
			return scaleMama;
		case PlayerType.pApa:
			return scalePApa;
		case PlayerType.other:
			return 1f;
		default:
			return 1f;
		}
	}


	/// <summary>
	/// Returns the per-type position offset; the other type and any unlisted type get no offset.
	/// </summary>
	public Vector2 GetTargetDeltaPos (EntityPlayer _EntityPlayer)
	{
		PlayerType playerType = _EntityPlayer.GetComponent<PlayerController> ().playerType;

		switch (playerType) {
		case PlayerType.pEpa:
			return delta_Pepa_BodyClothPos;
		case PlayerType.george:
			return delta_George_BodyClothPos;
		case PlayerType.mama:
			return delta_Mama_BodyClothPos;
		case PlayerType.pApa:
			return delta_PApa_BodyClothPos;
		case PlayerType.other:
			return Vector2.zero;
		default:
			return Vector2.zero;
		}
	}

	/// <summary>
	/// Vector2.zero converts implicitly to a Vector3 with z set to 0, so the other type and any
	/// unlisted type get no rotation offset.
	/// </summary>
	public Vector3 GetTargetDeltaRotation (EntityPlayer _EntityPlayer)
	{
		PlayerType playerType = _EntityPlayer.GetComponent<PlayerController> ().playerType;

		switch (playerType) {
		case PlayerType.pEpa:
			return delta_Pepa_BodyRot;
		case PlayerType.george:
			return delta_George_BodyRot;
		case PlayerType.mama:
			return delta_Mama_BodyRot;
		case PlayerType.pApa:
			return delta_PApa_BodyRot;
		case PlayerType.other:
			return Vector2.zero;
		default:
			return Vector2.zero;
		}
	}
}
