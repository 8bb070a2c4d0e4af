/*
 * Reveals a path made of this object's child steps one by one, and hides them all again.
 * isUnlockingNow stays true while steps are being revealed, so callers can poll it and wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuWay:MonoBehaviour
{
	public bool isUnlockingNow;
	List<GameObject> list_Way = new List<GameObject>();

	void Awake()
	{
		foreach (Transform curStep in transform)
		{
			list_Way.Add(curStep.gameObject);
		}
	}

	void Start()
	{

	}

	IEnumerator curIeOpen;
	public void ShowPath(float _delay)
	{
		if (curIeOpen != null)
			StopCoroutine(curIeOpen);
		isUnlockingNow = true;
		curIeOpen = IeOpen(_delay);
		StartCoroutine(curIeOpen);
	}

	IEnumerator IeOpen(float _delay)
	{
		// Runs Count + 1 times. Each pass turns on the first child whose name contains the index,
		// then waits; for example 5 steps at 0.3 s take about 1.8 s.
		for (int i = 0; i <= list_Way.Count;)
		{
			foreach (GameObject curWat in list_Way)
			{
				if (curWat.name.Contains(i.ToString()))
				{
						curWat.SetActive(true);
					break;
				}
			}
			yield return new WaitForSeconds(_delay);
			i++;
		}
		isUnlockingNow = false;
	}

	public void HidePath()
	{
		if (curIeOpen != null)
			StopCoroutine(curIeOpen);
		foreach (GameObject curWat in list_Way)
		{
			curWat.SetActive(false);
		}
	}
}
