/*
 * Loads the voice clips for one language from Resources into a static list and plays them by name
 * through SoundTrack objects. Start does its work only while the static MusicGO is unset: it
 * creates the persistent music object, then picks the language from the saved manual choice or the
 * device locale. A language change event clears the list, loads the new set and saves the choice.
 * Play calls find a clip by name, start it at once when the play queue is empty, and return its
 * hash, which IsThisClipPlaying compares with the most recently started track.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SoundEffectsController : MonoBehaviour {

    /// <summary>
    /// Track most recently started by StartNextSound; StopAll does not clear it.
    /// </summary>
    public static SoundTrack soundTrackNOW;
    /// <summary>
    /// Static, so loaded clips outlive scene changes; LoadFromResources only appends, so the list
    /// must be cleared before a reload.
    /// </summary>
    public static List<AudioClip> list_sound_effects = new List<AudioClip>();
    public static List<SoundTrack> list_PlayQueue_SoundTrack = new List<SoundTrack>();
    public static List<AudioClip> list_PlayQueue = new List<AudioClip>();
    public static GameObject MusicGO;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static event from calling a
    /// disabled or destroyed controller.
    /// </summary>
    private void OnEnable () {
        Languages.OnLangChange += Languages_OnLangChange;
    }

    private void OnDisable () {
        Languages.OnLangChange -= Languages_OnLangChange;
    }

    private void Languages_OnLangChange (Languages.Language lang) {
        // The order matters: clips are cleared before loading, because LoadFromResources appends
        // and the name lookups would otherwise also find the old language.
        ClearSoundList();
        SwitchLanguage(lang.ToString());
        SaveLanguage(lang);
    }

    void Update () {
        // Q stops every queued sound; Z erases all PlayerPrefs, including the saved manual
        // language.
        if (Input.GetKeyDown (KeyCode.Q)) {
            StopAll();
        }

        if (Input.GetKeyDown (KeyCode.Z)) {
            Debug.Log ("PlayerPrefs.DeleteAll");
            PlayerPrefs.DeleteAll ();
        }
    }

    void Start () {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // MusicGO is static and its object survives scene loads, so the music object and the first
        // language load happen only once per run.
        if (!MusicGO) {
            GameObject go = new GameObject();
            go.AddComponent<SoundMusicController>();
            go.AddComponent<AudioSource>();
            go.GetComponent<AudioSource>().volume = 0.2f;
            DontDestroyOnLoad(go);
            go.name = "Music";

            MusicGO = go;

            // Java Locale.getDefault().getDisplayLanguage(Locale.US) gives the device language's
            // English name, such as "Russian", which matches the cases in SwitchLanguage.
            AndroidJavaClass clzz = new AndroidJavaClass("java/util/Locale");
            var localeObj = clzz.CallStatic<AndroidJavaObject>("getDefault");
            var localeNamObj = clzz.GetStatic<AndroidJavaObject>("US");
            string aCurrentlanguage = localeObj.Call<String>("getDisplayLanguage", localeNamObj);

            //load from save?
            if (!PlayerPrefs.HasKey("languageManual")) {
            if ( list_sound_effects.Count == 0) {
                SwitchLanguage(aCurrentlanguage);
              }
            }else{
            SwitchLanguage(PlayerPrefs.GetString("languageManual"));
            }
        }
    }

    /// <summary>
    /// Maps an English language name to a Resources folder. Several languages share the Russian
    /// clips, Catalan uses the Spanish ones, and any name not listed falls back to English.
    /// </summary>
    public static  void SwitchLanguage (string _language) {
        switch (_language) {
            case "Russian":
                LoadFromResources (SystemLanguage.Russian.ToString());
                break;
            case "Ukrainian":
                LoadFromResources (SystemLanguage.Russian.ToString());
                break;
            case "Belarusian":
                LoadFromResources (SystemLanguage.Russian.ToString());
                break;
            case "Kazakh":
                LoadFromResources (SystemLanguage.Russian.ToString());
                break;
            case "Turkmen":
                LoadFromResources (SystemLanguage.Russian.ToString());
                break;
            case "Kirgisian":
                LoadFromResources (SystemLanguage.Russian.ToString());
                break;
            case "Karakalpak":
                LoadFromResources (SystemLanguage.Russian.ToString());
                break;
            case "Uzbek":
                LoadFromResources (SystemLanguage.Russian.ToString());
                break;
            case "English":
                LoadFromResources (SystemLanguage.English.ToString());
                break;
            case "Spanish":
                LoadFromResources (SystemLanguage.Spanish.ToString());
                break;
            case "Catalan":
                LoadFromResources (SystemLanguage.Spanish.ToString());
                break;
            case "Portuguese":
                LoadFromResources (SystemLanguage.Portuguese.ToString());
                break;
            case "French":
                LoadFromResources (SystemLanguage.French.ToString());
                break;
            case "Polish":
                LoadFromResources (SystemLanguage.Polish.ToString());
                break;
            case "German":
                LoadFromResources (SystemLanguage.German.ToString());
                break;
            case "Arabic":
                LoadFromResources (SystemLanguage.Arabic.ToString());
                break;
            case "Italian":
                LoadFromResources (SystemLanguage.Italian.ToString());
                break;
            case "Chinese":
                LoadFromResources (SystemLanguage.Chinese.ToString());
                break;
            default:
                LoadFromResources (SystemLanguage.English.ToString());
                break;
        }
    }
    public static void ClearSoundList() {
        list_sound_effects.Clear();
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// Adds every clip under Sounds/&lt;lg&gt; except those whose name contains "music", then adds
    /// all of Sounds/CommonSounds, so every language also gets the common clips.
    /// </summary>
    public static void LoadFromResources (string lg) {
      Debug.Log("LoadFromResources(string lg)  "+lg);
        AudioClip[] audios = Resources.LoadAll<AudioClip> ("Sounds/"+lg);
        foreach (AudioClip item in audios) {
            if(item.name.Contains("music")){
              continue;
            }
            list_sound_effects.Add(item);
        }

        audios = Resources.LoadAll<AudioClip> ("Sounds/CommonSounds");
        foreach (AudioClip item in audios) {
            list_sound_effects.Add(item);
        }
    }

    #region saveloadPrefs
    /// <summary>
    /// Stores the enum name, which Start later passes to SwitchLanguage; an enum name that no case
    /// matches loads English.
    /// </summary>
    public static void SaveLanguage(Languages.Language _lang) {
        PlayerPrefs.SetString("languageManual", _lang.ToString());
    }
    #endregion saveloadPrefs

    private static void CreateLoadObject () {
        GameObject go = new GameObject();
        go.name = "Loader Object";
        go.AddComponent<AssetBundleLoader>();
        DontDestroyOnLoad(go);
    }

    #region SoundStaffControllers

    public static int Play_By_Name_Delayed (string _name) {
        // SelectSingle gives the first clip whose name contains _name, and the loop then replaces
        // it with the last one. For example, with "hello" and "hello2" in that order, asking for
        // "hello" returns "hello2".
        AudioClip _clip = SelectSingle(_name);
        for (int i = 0; i < list_sound_effects.Count; i++) {
            if (list_sound_effects[i].name.Contains (_name)) {
                _clip = list_sound_effects[i];
            }
        }
        if (_clip != null) {
            // Playback starts only when the queue is empty; otherwise the clip waits in the queue
            // until soundDestroyEvent starts it after the clips ahead of it have ended.
            if (list_PlayQueue.Count == 0) {
                StartNextSound (0.0f, _clip);
            }
            list_PlayQueue.Add (_clip);
        }
        if (_clip != null) {
            // Callers keep this hash for IsThisClipPlaying; 0 means no clip matched.
            return _clip.GetHashCode ();
        } else {
            return 0;
        }
    }

    public static int Play_By_Name_Delayed (string _name, bool isStrongNameEqual) {
        // The bool is not read. The loop needs an exact name, but when none matches, the substring
        // match from SelectSingle stays; for example, asking for "cat" with only "cat_meow" loaded
        // returns "cat_meow".
        AudioClip _clip = SelectSingle(_name);
        for (int i = 0; i < list_sound_effects.Count; i++) {
            if (list_sound_effects[i].name == _name) {
                _clip = list_sound_effects[i];
            }
        }
        if (_clip != null) {
            if (list_PlayQueue.Count == 0) {
                StartNextSound (0.0f, _clip);
            }
            list_PlayQueue.Add (_clip);
        }
        if (_clip != null) {
            return _clip.GetHashCode ();
        } else {
            return 0;
        }
    }

    public static int StopAnd_Play_By_Name_Once (string _name) {
        // Stops and clears the queue first; the new clip is played without being queued, so
        // list_PlayQueue stays empty and the next delayed call also starts at once.
        StopAll();

        AudioClip _clip = SelectSingle(_name);
        for (int i = 0; i < list_sound_effects.Count; i++) {
            if (list_sound_effects[i].name.Contains (_name)) {
                _clip = list_sound_effects[i];
            }
        }
        if (_clip != null) {
            StartNextSound (0.0f, _clip);
        }
        if (_clip != null) {
            return _clip.GetHashCode ();
        } else {
            return 0;
        }
    }

    public static int StopAnd_Play_By_Name_Once (string _name, bool isStrongNameEqual) {
        StopAll();

        // Starts from null, so only an exact name match plays; otherwise nothing plays and 0 is
        // returned.
        AudioClip _clip = null;
        for (int i = 0; i < list_sound_effects.Count; i++) {
            if (list_sound_effects[i].name == _name) {
                _clip = list_sound_effects[i];
            }
        }
        if (_clip != null) {
            StartNextSound (0.0f, _clip);
        }
        if (_clip != null) {
            return _clip.GetHashCode ();
        } else {
            return 0;
        }
    }

    public static int StopAnd_Play_By_Name_Random (string[] _name, bool isStrongNameEqual) {
        StopAll();
        // Random.Range with int arguments excludes the upper bound, so every array index can be
        // picked; the pick goes through the exact-name overload after everything is stopped.
        string aName = _name[UnityEngine.Random.Range(0, _name.Length)];
        return Play_By_Name_Delayed(aName, true);
    }

    public static int Play_By_Name_Random (string[] _name, bool isStrongNameEqual) {
        // Same pick as above, but it is queued behind whatever is playing instead of stopping it.
        string aName = _name[UnityEngine.Random.Range(0, _name.Length)];
        return Play_By_Name_Delayed(aName, true);
    }


    public static void StopAll() {
        // Stops every source still listed before clearing both queues, so an emptied list never
        // leaves audio playing.
        for (int i = 0; i < list_PlayQueue_SoundTrack.Count; i++) {
            list_PlayQueue_SoundTrack[i].AudioSrc.Stop();
        }
        list_PlayQueue_SoundTrack.Clear();
        list_PlayQueue.Clear();
    }

    private static void StartNextSound (float timePosition, AudioClip _clip) {
        byte loop;

        // The byte passed as PlaySound's second argument is 1 when StaticParams.isSound is set and
        // 0 otherwise.
        if (StaticParams.isSound) {
            loop = 1;
        } else {
            loop = 0;
        }

        SoundTrack _track = SoundTrack.PlaySound (_clip, loop, 1.0f, 0.0f, 0.0f);
        list_PlayQueue_SoundTrack.Add (_track);
        soundTrackNOW = _track;
        // The destroy callback is what removes the clip and track from the queues, which lets a
        // later delayed play start again.
        _track.start_action += new ProcessingSound (soundStartEvent);
        _track.complete_action += new CompleteSound (soundCompleteEvent);
        _track.destroy_action += new DestroySound (soundDestroyEvent);

        if (timePosition > 0.0f) {
            _track.setTimePosition (timePosition);
        }
    }

    private static void soundStartEvent (SoundTrack track) {
    }

    private static void soundProcessEvent (SoundTrack track) {
    }

    private static void soundCompleteEvent (SoundTrack track, float offset) {
    }

    private static void soundDestroyEvent (SoundTrack track, bool atEndOfSound, float offset, AudioClip _clip) {
        // The clip at the head of list_PlayQueue is the one playing: once it has ended, the next
        // queued clip starts, and once the queue is empty the next delayed play starts immediately.
        // A listed head cut off before its end (its scene was unloaded) takes the clips queued
        // behind it along, so no line of the old scene waits in the queue.
        bool wasQueued = list_PlayQueue.Remove (_clip);
        if (list_PlayQueue_SoundTrack.Remove (track) && wasQueued && !atEndOfSound)
            list_PlayQueue.Clear ();
        if (wasQueued && atEndOfSound && list_PlayQueue.Count > 0)
            StartNextSound (0.0f, list_PlayQueue[0]);
    }

    //test for this game only
    public static bool IsThisClipPlaying(int _hashForCheck) {
        // Returns true when the most recently started track's clip has the given hash, and false
        // when no track has started yet.
        if (!soundTrackNOW)
            return false;

        if (soundTrackNOW.AudioSrc.clip.GetHashCode().Equals(_hashForCheck)) {
            return true;
        } else {
            return false;
        }
    }

    private static AudioClip SelectRandom(string _name) {
        List<AudioClip> list = new List<AudioClip>();
        for (int i = 0; i < list_sound_effects.Count; i++) {
          if (list_sound_effects[i].name.Contains(_name)) {
                list.Add (list_sound_effects[i]);
            }
        }
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// Returns the first clip in list order whose name contains _name, or null.
    /// </summary>
    private static AudioClip SelectSingle(string _name) {
        for (int i = 0; i < list_sound_effects.Count; i++) {
            if (list_sound_effects[i].name.Contains (_name)) {
              return list_sound_effects[i];
            }
        }
        return null;
    }

    #endregion SoundStaffControllers
}
