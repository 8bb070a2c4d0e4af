/*
 * Works out the player's language code once, keeps it in PlayerPrefs and a static field, and maps
 * between two-letter codes and Languages.Language values. Call f_Init before
 * f_ConvertStringToEnum, because that method reads _lang. On the first start the code comes from
 * the device's system language; later starts read the saved code back.
 */
using System.Collections.Generic;
using UnityEngine;

public class C_SoundController : MonoBehaviour {

	public static string _lang;
	private static Dictionary<string, int> oc;

	public static void f_Init() {

		// The FirstStart flag means the device language is only a first-run default; after that,
		// whatever is stored under Lang wins.
		if( !PlayerPrefs.HasKey( "FirstStart" ) ) {
			_lang = f_LangSufix();
			PlayerPrefs.SetInt("FirstStart", 1);
			PlayerPrefs.SetString("Lang", _lang);
		}
		else {
			_lang = PlayerPrefs.GetString("Lang");
		}
	}

	public static void f_PlaySound( string name ) {
		SoundEffectsController.Play_By_Name_Delayed( name, true );
	}

	public static void f_PlaySoundLang( string name ) {
		SoundEffectsController.Play_By_Name_Delayed( name, true );
	}

	private static string f_LangSufix() {
		switch( Application.systemLanguage ) {
			case SystemLanguage.English: return "en";
			case SystemLanguage.Russian: return "ru";
			case SystemLanguage.Spanish: return "sp";
			case SystemLanguage.German: return "de";
			case SystemLanguage.Portuguese: return "pt";
			case SystemLanguage.French: return "fr";
			default: return "en";
		}
	}

	public static string f_ConvertEnumToString( Languages.Language lang ) {
		switch( lang ) {
			case Languages.Language.English: return "en";
			case Languages.Language.Russian: return "ru";
			case Languages.Language.Spanish: return "sp";
			case Languages.Language.German: return "de";
			case Languages.Language.Portuguese: return "pt";
			case Languages.Language.French: return "fr";
			default: return "en";
		}
	}

	/// <summary>
	/// An unknown or null _lang, such as before f_Init has run, falls back to English.
	/// </summary>
	public static Languages.Language f_ConvertStringToEnum() {
		switch( _lang ) {
			case "en": return Languages.Language.English;
			case "ru": return Languages.Language.Russian;
			case "sp": return Languages.Language.Spanish;
			case "de": return Languages.Language.German;
			case "pt": return Languages.Language.Portuguese;
			case "fr": return Languages.Language.French;
			default: return Languages.Language.English;
		}
	}
}
