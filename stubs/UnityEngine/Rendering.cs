// Stand-in for Unity's rendering components and assets; not the real UnityEngine. Nothing is drawn:
// they only hold the values the game sets and reads.
namespace UnityEngine
{
	// An asset; the host makes a blank one with `new Sprite { name = ... }` (host-only, Unity has no public constructor).
	public class Sprite : Object
	{
		// Local bounds; a blank sprite is one unit square around its pivot (settable: host-only, read-only in Unity).
		public Bounds bounds = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren)) ps.playing = true;
		}

		public void Stop() { Stop(true); }

		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren)) ps.playing = false;
		}

		ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		}
	}

	public static class GUI
	{
		// Immediate-mode GUI draws nothing here (the engine loop does not send OnGUI).
		public static void Label(Rect position, string text) { }
	}
}
