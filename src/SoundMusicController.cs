/*
 * Plays background music picked at random from clips under Sounds/music whose names contain
 * "music", on the AudioSource that SoundEffectsController adds to this object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundMusicController : MonoBehaviour {

  public static List<AudioClip> list_font_music = new List<AudioClip>();
  private AudioSource audioSource;

  private void Awake () {
    if (list_font_music.Count == 0) {
      AudioClip[] audios = Resources.LoadAll<AudioClip> ("Sounds/music/");
      foreach (AudioClip item in audios) {
        if(item.name.Contains("music")){
          list_font_music.Add(item);
        }
      }
    }
  }

  void Start () {
    audioSource = this.GetComponent<AudioSource>();
  }

  void Update () {
    if(StaticParams.isMusic){
      if (!audioSource.isPlaying) {
        // Whenever nothing is playing a new random clip starts, so music runs continuously; with
        // music off, Stop is called every frame.
        audioSource.clip = list_font_music[Random.Range(0, list_font_music.Count)];
        audioSource.Play();
      }
    }else{
      audioSource.Stop();
    }
  }
}
