using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a character beside its PlayerController and dresses it. Scene7 puts the wanted items on
/// and saves them, one PlayerPrefs key a body part ("pEpa_Head" = the item's name); the later scenes
/// load them again from the item prefabs in Resources/Scene7.
/// </summary>
public class EntityPlayer : MonoBehaviour
{
	/// <summary>
	/// The items this character asks for in its turn.
	/// </summary>
	public List<Entity> list_MyWantedEntities = new List<Entity>();
	/// <summary>
	/// The items EntityController set aside for this character.
	/// </summary>
	[HideInInspector]
	public List<Entity> list_ReservedEntities = new List<Entity>();

	public void SetNextEntity()
	{
		list_MyWantedEntities.Clear();
		foreach (Entity item in list_ReservedEntities) {
			if (!item.isWantedEntityGotten) {
				list_MyWantedEntities.Add(item);
			}
		}
	}

	/// <summary>
	/// Moves the thought cloud over this character.
	/// </summary>
	public void SetCloud()
	{
		Transform cloud = EntityController.instance.goCloud.transform;
		cloud.position = new Vector3(transform.position.x, cloud.position.y, cloud.position.z);
	}

	/// <summary>
	/// Wanted and not put on yet.
	/// </summary>
	public bool CheckAmIWanThisEntity(Entity _entity)
	{
		return list_MyWantedEntities.Contains(_entity) && !_entity.isWantedEntityGotten;
	}

	public void PlaceCorrectEntity(Entity _entity)
	{
		PlaceCorrectEntityWithoutSave(_entity);
		PlayerPrefs.SetString(playerKey(_entity.currentPart), _entity.entityName);
	}

	/// <summary>
	/// Puts the item on the character with its offset, turn and scale for this character.
	/// </summary>
	public void PlaceCorrectEntityWithoutSave(Entity _entity)
	{
		_entity.isWantedEntityGotten = true;
		_entity.transform.parent = transform;
		_entity.transform.localPosition = _entity.GetTargetDeltaPos(this);
		_entity.transform.localEulerAngles = _entity.GetTargetDeltaRotation(this);
		float koef = _entity.GetTargetScaleKoef(this);
		_entity.transform.localScale = new Vector3(koef, koef, koef);
	}

	public void LoadPlayerEntity(bool _isAll)
	{
		LoadPlayerEntity(_isAll, _isAll, _isAll, _isAll);
	}

	/// <summary>
	/// Puts the saved items back on, for the body parts whose flag is set (head, body, leg, hand).
	/// </summary>
	public void LoadPlayerEntity(bool _head, bool _body, bool _leg, bool _hand)
	{
		bool[] mas = new bool[] { _head, _body, _leg, _hand };
		for (int i = 0; i < mas.Length; i++) {
			string key = playerKey((EntityPart)i);
			if (mas[i] && PlayerPrefs.HasKey(key)) {
				GameObject go = Instantiate(Resources.Load<GameObject>("Scene7/" + PlayerPrefs.GetString(key)));
				PlaceCorrectEntityWithoutSave(go.GetComponent<Entity>());
			}
		}
	}

	private string playerKey(EntityPart _part)
	{
		return GetComponent<PlayerController>().playerType.ToString() + "_" + _part.ToString();
	}
}
