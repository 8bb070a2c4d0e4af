// Stand-in for UnityEngine.SceneManagement; not the real Unity engine. Scenes are the builders the host
// registered with EngineHost; a load asked for during a frame happens at the end of that frame.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		/// <summary>The scene's top objects, inactive ones too; not those kept by DontDestroyOnLoad.</summary>
		public GameObject[] GetRootGameObjects()
		{
			var roots = new System.Collections.Generic.List<GameObject>();
			foreach (var go in EngineHost.objects)
				if (go.transform.parent == null && !go.keep && !go.asset && !go.destroyed) roots.Add(go);
			return roots.ToArray();
		}
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { EngineHost.LoadScene(sceneName); }

		public static Scene GetActiveScene() { return new Scene(); }
	}
}
