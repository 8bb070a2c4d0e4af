// Stand-in for Unity's enums (KeyCode, TouchPhase, SystemLanguage); not the real UnityEngine.
namespace UnityEngine
{
	// Unity's values for the keys kept here.
	public enum KeyCode
	{
		Escape = 27, A = 97, C = 99, F = 102, Q = 113, S = 115, Z = 122
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
		Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
		Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
		ChineseTraditional, Unknown
	}
}
