using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The car round's voice lines, by index: 0, 1, 10 car 1's horn lines, 2, 9 car 2's, 3 the rain,
/// 4 the smoke car, 5 car 2 arriving, 12 car 1 arriving.
/// </summary>
public class c_sound : MonoBehaviour {
    public List<AudioClip> ml_actionMadamGazel = new List<AudioClip>();
}
