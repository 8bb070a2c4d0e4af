// Stand-in for Unity's AudioClip and AudioSource; not the real UnityEngine. Clips are silent and only
// have a name and a length; starting one prints "sound <clip name>" through EngineHost.Emit.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		int lengthSamples;
		int clipFrequency;

		public float length { get { return clipFrequency > 0 ? (float)lengthSamples / clipFrequency : 0f; } }

		// A silent clip named `name`, lengthSamples / frequency seconds long.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, lengthSamples = lengthSamples, clipFrequency = frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public float time;

		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			if (clip == null || !enabled || !gameObject.activeInHierarchy) return;
			playing = true;
			time = 0f;
			EngineHost.Emit("sound " + clip.name);
		}

		public void Stop()
		{
			playing = false;
			time = 0f;
		}

		void Update()
		{
			float dt = Time.deltaTime * pitch;
			if (!playing) return;
			time += dt;
			if (clip == null || time < clip.length) return;
			if (loop) time -= clip.length;
			else Stop();
		}

		// As in Unity, a disabled source or one on a deactivated object stops.
		void OnDisable() { Stop(); }
	}
}
