using System;

/// <summary>
/// The voice languages. Each member is the English language name that
/// SoundEffectsController.SwitchLanguage matches and stores as "languageManual".
/// </summary>
public class Languages {

	public enum Language {
		English,
		Russian,
		Spanish,
		German,
		Portuguese,
		French
	}

	/// <summary>
	/// Raised with the language the player picked.
	/// </summary>
	public static event Action<Language> OnLangChange;
}
