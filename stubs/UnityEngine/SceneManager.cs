// Stand-in for UnityEngine.SceneManagement; not the real Unity engine. Scenes are the builders the host
// registered with EngineHost; a load asked for during a frame happens at the end of that frame.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { EngineHost.LoadScene(sceneName); }

		public static Scene GetActiveScene() { return new Scene { name = EngineHost.ActiveScene }; }
	}
}
