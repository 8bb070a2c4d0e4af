// Stand-in for Unity's Resources; not the real UnityEngine. Serves the assets the host registers
// under a Resources path (no extension); paths match ignoring case.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

		static string Norm(string path) { return path.Replace('\\', '/').Trim('/').ToLowerInvariant(); }

		// host-only, not Unity's: make an asset loadable at path, e.g. "Sounds/music/Theme1".
		public static void Register(string path, Object asset)
		{
			assets.Add(new KeyValuePair<string, Object>(Norm(path), asset));
		}

		// Called by EngineHost.Reset.
		internal static void Clear() { assets.Clear(); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string p = Norm(path);
			foreach (var kv in assets)
				if (kv.Key == p && systemTypeInstance.IsInstanceOfType(kv.Value)) return kv.Value;
			return null;
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		// Everything registered directly in the folder or deeper under it.
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string p = Norm(path);
			var found = new List<Object>();
			foreach (var kv in assets)
				if ((p.Length == 0 || kv.Key.StartsWith(p + "/", StringComparison.Ordinal) || kv.Key == p)
					&& systemTypeInstance.IsInstanceOfType(kv.Value))
					found.Add(kv.Value);
			return found.ToArray();
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			Object[] all = LoadAll(path, typeof(T));
			T[] typed = new T[all.Length];
			Array.Copy(all, typed, all.Length);
			return typed;
		}

		// Nothing holds unused assets here but the managed heap.
		public static void UnloadUnusedAssets() { GC.Collect(); }
	}
}
