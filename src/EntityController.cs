using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene7's items: at the start every family member gets two items of different body parts set
/// aside, each item for one member only. The thought cloud shows copies of the active member's wanted
/// items, as Scene12's cloud does.
/// </summary>
public class EntityController : MonoBehaviour
{
	public static EntityController instance;

	public List<Entity> list_allEntities = new List<Entity>();

	//CLOUD
	public GameObject goCloud;
	public Animator animCloud;
	Transform CloudEntityPos;
	List<GameObject> list_CloudEntities = new List<GameObject>();

	void Awake()
	{
		instance = this;
		goCloud = (GameObject)Helpers.Find("cloud1_ctrlr_", typeof(GameObject));
		animCloud = (Animator)Helpers.Find("cloud1_ctrlr_", typeof(Animator));
		CloudEntityPos = (Transform)Helpers.Find("CloudEntityPos", typeof(Transform));
	}

	void Start()
	{
		// Items on the conveyor may be inactive, so they are collected from the scene's roots.
		foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) {
			list_allEntities.AddRange(root.GetComponentsInChildren<Entity>(true));
		}
		SetWantedEntities();
	}

	/// <summary>
	/// Sets aside, for each member, two free items made for them, of two different body parts.
	/// </summary>
	public void SetWantedEntities()
	{
		foreach (EntityPlayer player in FindObjectsOfType<EntityPlayer>()) {
			PlayerType type = player.GetComponent<PlayerController>().playerType;
			List<Entity> free = list_allEntities.FindAll(e => !e.reserved && IsEntityFor(e, type));
			player.list_ReservedEntities.Clear();
			while (player.list_ReservedEntities.Count < 2 && free.Count > 0) {
				Entity item = free[Random.Range(0, free.Count)];
				item.reserved = true;
				player.list_ReservedEntities.Add(item);
				free.RemoveAll(e => e.currentPart == item.currentPart);
			}
		}
	}

	private bool IsEntityFor(Entity _entity, PlayerType _type)
	{
		switch (_type) {
		case PlayerType.pEpa:
			return _entity.forPepa;
		case PlayerType.george:
			return _entity.forGeorge;
		case PlayerType.mama:
			return _entity.forMama;
		case PlayerType.pApa:
			return _entity.forPApa;
		default:
			return false;
		}
	}

	/// <summary>
	/// Any previous copies are replaced. The copies cannot be tapped and draw over the cloud; while
	/// the cloud is hidden they stay inactive until CloudTimeToShowEntity.
	/// </summary>
	public void CloudSetWantedEntity(PlayerController _pc)
	{
		foreach (GameObject item in list_CloudEntities) {
			Destroy(item);
		}
		list_CloudEntities.Clear();

		foreach (Entity item in _pc.GetComponent<EntityPlayer>().list_MyWantedEntities) {
			GameObject go = Instantiate(item.gameObject, CloudEntityPos.position + (Vector3)item.deltaPosCloud, Quaternion.Euler(0f, 0f, item.angleRotationCloud));
			go.SetActive(goCloud.activeInHierarchy);
			go.GetComponent<Collider2D>().enabled = false;
			go.transform.parent = CloudEntityPos;
			go.transform.localScale = new Vector3(item.scaleForCloud, item.scaleForCloud, item.scaleForCloud);
			StaticParams.SetLayer(go.transform, "Default");
			StaticParams.SetOrderInLayer(go.transform, 61);
			list_CloudEntities.Add(go);
		}

		goCloud.SetActive(true);
	}

	/// <summary>
	/// Animation event of the cloud opening.
	/// </summary>
	public void CloudTimeToShowEntity()
	{
		foreach (GameObject item in list_CloudEntities) {
			item.SetActive(true);
		}
	}

	public void CloudHide()
	{
		animCloud.Play("cloud_finish");
	}
}
