/*
 * Keeps one music player alive across scene loads. When music is enabled, it plays a random clip
 * on its own AudioSource and also starts the AudioSource of its first child.
 */
using UnityEngine;

public class C_MelodyController : MonoBehaviour {

	public static C_MelodyController Instance = null;
	private AudioClip[] _clips;

	public static int count;

	void Awake () {
		// Every copy after the first destroys its own object, so only the first one survives scene
		// loads.
		if (count > 0) Destroy(gameObject);
		count++;
		DontDestroyOnLoad(this);
		_clips = Resources.LoadAll<AudioClip>("Sounds/music/");
	}

	void Start () {
		Instance = this;
	}

	public void f_PlayNewRandomMelody() {
		if( GameSettings.IsMusicEnabled()) {
			gameObject.GetComponent<AudioSource>().clip = _clips[Random.Range(0, _clips.Length)];
			gameObject.GetComponent<AudioSource>().Play();
			gameObject.transform.GetChild(0).GetComponent<AudioSource>().Play();
		}
	}

	public void f_Stop() {
		GetComponent<AudioSource>().Stop();
		transform.GetChild(0).GetComponent<AudioSource>().Stop();
	}
}
