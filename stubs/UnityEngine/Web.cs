// Stand-in for Unity's WWW, AssetBundle, Caching and the Android Java bridge; not the real UnityEngine.
// No network: a bundle "downloaded" from a url is read from the local folder named by the environment
// variable ASSETBUNDLE_DIR (default "AssetBundles" in the working folder), file = last segment of the url.
// A bundle file is plain text, one silent clip a line: "name length-in-seconds".
// The Java bridge knows java.util.Locale and answers from the machine's culture.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Caching
	{
		public static bool ready { get { return true; } }
	}

	public class AssetBundle : Object
	{
		readonly List<Object> assets = new List<Object>();

		internal static AssetBundle Read(string file)
		{
			var bundle = new AssetBundle { name = Path.GetFileName(file) };
			foreach (string line in File.ReadAllLines(file))
			{
				string l = line.Trim();
				int space = l.LastIndexOf(' ');
				if (space <= 0) continue;
				const int frequency = 44100;
				float seconds = float.Parse(l.Substring(space + 1), CultureInfo.InvariantCulture);
				bundle.assets.Add(AudioClip.Create(l.Substring(0, space).Trim(), (int)(seconds * frequency), 1, frequency, false));
			}
			return bundle;
		}

		public Object[] LoadAllAssets() { return LoadAllAssets(typeof(Object)); }

		public Object[] LoadAllAssets(Type type) { return assets.FindAll(type.IsInstanceOfType).ToArray(); }

		public T[] LoadAllAssets<T>() where T : Object
		{
			return assets.FindAll(a => a is T).ConvertAll(a => (T)a).ToArray();
		}

		// The bundle forgets its assets; with true the ones already loaded are destroyed too.
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
				foreach (Object a in assets) Destroy(a);
			assets.Clear();
		}
	}

	public class WWW : IDisposable
	{
		readonly AssetBundle bundle;

		public string error { get; private set; }
		public float progress { get { return 1f; } }

		WWW(string url)
		{
			string dir = Environment.GetEnvironmentVariable("ASSETBUNDLE_DIR") ?? "AssetBundles";
			string file = Path.Combine(dir, url.Substring(url.LastIndexOf('/') + 1));
			if (File.Exists(file)) bundle = AssetBundle.Read(file);
			else error = "404 Not Found: " + file;
		}

		// The bundle is read at once; the version only matters to Unity's cache.
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public AssetBundle assetBundle { get { return bundle; } }

		public void Dispose() { }
	}

	public class AndroidJavaObject
	{
		// For a java.util.Locale: its language code, and the culture it stands for (none for Locale.US).
		internal string language;
		internal CultureInfo culture;

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			if (language != null && methodName == "getDisplayLanguage")
			{
				// Named in English when asked in an English locale, else in its own language.
				AndroidJavaObject inLocale = args.Length > 0 ? args[0] as AndroidJavaObject : this;
				if (culture == null) return (ReturnType)(object)"English";
				CultureInfo neutral = culture;
				while (!neutral.IsNeutralCulture && !neutral.Equals(CultureInfo.InvariantCulture)) neutral = neutral.Parent;
				if (neutral.Equals(CultureInfo.InvariantCulture)) return (ReturnType)(object)"";
				return (ReturnType)(object)(inLocale != null && inLocale.language == "en" ? neutral.EnglishName : neutral.NativeName);
			}
			throw new Exception("java.lang.NoSuchMethodError: " + methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaClass(string className) { this.className = className; }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			if (className == "java/util/Locale" && methodName == "getDefault")
			{
				CultureInfo c = CultureInfo.CurrentCulture;
				return (ReturnType)(object)new AndroidJavaObject { language = c.TwoLetterISOLanguageName, culture = c };
			}
			throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (className == "java/util/Locale" && fieldName == "US")
				return (FieldType)(object)new AndroidJavaObject { language = "en" };
			throw new Exception("java.lang.NoSuchFieldError: " + className + "." + fieldName);
		}
	}
}
