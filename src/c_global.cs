using UnityEngine;

/// <summary>
/// Kept across scene loads: the flags every round sees, and the advert shown when a round is left.
/// </summary>
public class c_global : MonoBehaviour {
    public static c_global instance;
    public bool endGame;

    void Awake() {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Stand-in for the advert network: says what it would show; no advert is shown.
    /// </summary>
    public void f_showReklama() {
        Debug.Log("ad: interstitial requested, none shown");
    }
}
