/*
 * Callback signatures for a sound track finishing, being processed, or being destroyed.
 */
using UnityEngine;

public delegate void CompleteSound( SoundTrack track, float time_offset);
public delegate void ProcessingSound( SoundTrack track);
public delegate void DestroySound( SoundTrack track, bool atEndOfSound, float time_offset, AudioClip _clip );
