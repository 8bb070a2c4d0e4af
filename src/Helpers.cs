using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Finds scene objects by name, inactive ones too, which GameObject.Find does not.
/// </summary>
public static class Helpers
{
	/// <summary>
	/// The object with exactly this name, or null.
	/// </summary>
	public static GameObject Find(string _name)
	{
		foreach (GameObject item in AllObjects()) {
			if (item.name == _name) {
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// The object itself for typeof(GameObject), otherwise its component of that type.
	/// </summary>
	public static UnityEngine.Object Find(string _name, Type _type)
	{
		GameObject go = Find(_name);
		if (_type == typeof(GameObject)) {
			return go;
		}
		return go.GetComponent(_type);
	}

	/// <summary>
	/// Every object whose name contains the text.
	/// </summary>
	public static GameObject[] FindAll(string _namePart)
	{
		List<GameObject> list = new List<GameObject>();
		foreach (GameObject item in AllObjects()) {
			if (item.name.Contains(_namePart)) {
				list.Add(item);
			}
		}
		return list.ToArray();
	}

	private static List<GameObject> AllObjects()
	{
		List<GameObject> list = new List<GameObject>();
		foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) {
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) {
				list.Add(t.gameObject);
			}
		}
		return list;
	}
}
