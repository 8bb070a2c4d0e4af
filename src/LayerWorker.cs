using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on each character or prop whose draw order Scene3_LiftGame sorts by height. The orders the
/// sprites have at Awake are kept, and each temporary order is added to those, never to the last one.
/// </summary>
public class LayerWorker : MonoBehaviour
{
	private List<SpriteRenderer> list_Sprites = new List<SpriteRenderer>();
	private List<int> list_DefaultOrders = new List<int>();

	void Awake()
	{
		foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>(true)) {
			list_Sprites.Add(sr);
			list_DefaultOrders.Add(sr.sortingOrder);
		}
	}

	public void SetTemp__OrderInLayer(int _order)
	{
		for (int i = 0; i < list_Sprites.Count; i++) {
			list_Sprites[i].sortingOrder = list_DefaultOrders[i] + _order;
		}
	}
}
