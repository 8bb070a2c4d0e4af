// Stand-in for UnityEngine.Application; not the real Unity engine. OpenURL prints the address; the
// level calls go to the host's scene registry; systemLanguage comes from the machine's culture.
using System;
using System.Globalization;

namespace UnityEngine
{
	public static class Application
	{
		public static void OpenURL(string url) { EngineHost.Emit("url " + url); }

		public static void LoadLevel(string name) { EngineHost.LoadScene(name); }

		public static string loadedLevelName { get { return EngineHost.ActiveScene; } }

		/// <summary>The language of the user interface culture, by its English name; Unknown if none matches.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				var c = CultureInfo.CurrentUICulture;
				while (!c.IsNeutralCulture && c.Parent != c && !c.Parent.Equals(CultureInfo.InvariantCulture)) c = c.Parent;
				var english = c.EnglishName.Split(' ', '(')[0];
				SystemLanguage lang;
				return Enum.TryParse(english, true, out lang) ? lang : SystemLanguage.Unknown;
			}
		}
	}
}
