// Stand-in for UnityEngine.Debug; not the real Unity engine. Every message is a trace line "log <text>".
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { EngineHost.Emit("log " + (message == null ? "Null" : message.ToString())); }
		public static void LogError(object message) { Log(message); }
	}
}
