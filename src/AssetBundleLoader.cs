/*
 * Downloads a sound asset bundle chosen by the device language, through Unity's cache under
 * version 1. It then replaces SoundEffectsController's clip list with every AudioClip in the
 * bundle. OnGUI shows the download percentage meanwhile, and the loader destroys its own object
 * when done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssetBundleLoader : MonoBehaviour
{

	WWW www;

	// Use this for initialization
	void Start ()
	{

		// Example: the English system language gives a file name of English_android.unity3d.
		string url = "https://assets.example/" + Application.systemLanguage;

		url += "_android.unity3d";

		StartCoroutine (load (url, 1));


	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	IEnumerator load (string url, int version)
	{
		while (!Caching.ready)
			yield return null;
		// The same URL and version return the cached bundle instead of downloading it again.
		www = WWW.LoadFromCacheOrDownload (url, version);
		yield return www;
		Debug.Log ("Loaded ");
		if (www.error != null) {
			string error = www.error;
			www.Dispose ();
			www = null;
			throw new Exception ("WWW download had an error: " + error);
		}
		AssetBundle assetBundle = www.assetBundle;
		assetBundle.LoadAllAssets ();


		// The list is cleared only after a successful download, because an error throws and ends
		// the coroutine first.
		SoundEffectsController.list_sound_effects.Clear ();

		foreach (AudioClip clip in assetBundle.LoadAllAssets<AudioClip>()) {
			SoundEffectsController.list_sound_effects.Add (clip);
		}

		// Unload(false) frees the bundle but keeps the loaded clips usable in the list.
		assetBundle.Unload (false);
		www.Dispose ();
		www = null;

		Destroy (gameObject);
	}
	void OnGUI ()
	{
		// Nothing to show before the download starts (Caching not ready yet) or once it is over.
		if (www == null)
			return;
		int percent = (int)(www.progress * 100);
		GUI.Label (new Rect (50, 50, 50, 50), System.Convert.ToString (percent));
	}
}//class
