using UnityEngine;

/// <summary>
/// One playing clip on its own object and AudioSource. PlaySound starts the clip (a play count of 0
/// keeps it silent); the callbacks are raised from the track's own frames, after PlaySound has
/// returned and the caller has attached them. The track destroys itself once its clip has ended or
/// its AudioSrc was stopped, and destroy_action then passes the clip that played.
/// </summary>
public class SoundTrack : MonoBehaviour {

	public AudioSource AudioSrc;
	public ProcessingSound start_action;
	public CompleteSound complete_action;
	public DestroySound destroy_action;

	byte playCount;
	float time_offset;
	bool atEndOfSound;

	public static SoundTrack PlaySound( AudioClip clip, byte playCount, float volume, float delay, float pan ) {
		GameObject go = new GameObject( "SoundTrack " + clip.name );
		SoundTrack track = go.AddComponent<SoundTrack>();
		track.AudioSrc = go.AddComponent<AudioSource>();
		track.AudioSrc.clip = clip;
		track.AudioSrc.volume = volume;
		track.playCount = playCount;
		if( playCount > 0 ) track.AudioSrc.Play();
		return track;
	}

	public void setTimePosition( float seconds ) {
		time_offset = seconds;
		AudioSrc.time = seconds;
	}

	void Start() {
		if( start_action != null ) start_action( this );
	}

	void Update() {
		time_offset += Time.deltaTime;
		if( !AudioSrc.isPlaying ) {
			// A clip stopped before its length has not reached its end; a silent one has.
			atEndOfSound = playCount == 0 || time_offset >= AudioSrc.clip.length;
			if( atEndOfSound && complete_action != null ) complete_action( this, time_offset );
			Destroy( gameObject );
		}
	}

	void OnDestroy() {
		if( destroy_action != null ) destroy_action( this, atEndOfSound, time_offset, AudioSrc.clip );
	}
}
