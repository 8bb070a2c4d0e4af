// Stand-in for UnityEngine.Time; not the real Unity engine. Driven by EngineHost.Step: each frame
// lasts EngineHost.FrameStep seconds times timeScale.
namespace UnityEngine
{
	public static class Time
	{
		internal static double now;

		/// <summary>Seconds the current frame took.</summary>
		public static float deltaTime { get; internal set; }

		/// <summary>Game seconds since the start (of the run).</summary>
		public static float time { get { return (float)now; } }

		public static float timeScale { get; set; } = 1f;

		/// <summary>Frames run since the start (of the run).</summary>
		public static int frameCount { get { return EngineHost.frame; } }
	}
}
