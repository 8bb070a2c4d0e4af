using UnityEngine;

/// <summary>
/// State of one car round, shared by the lane controller (c_Second) and the result panel. Each
/// chekWayMissN counts the blocked checks of mission N (-1: no car yet or the car is gone; 3 for
/// cars 1 and 2: the car passed without meeting the player; 4 for the smoke car: it has left), and
/// missCompletN tells whether mission N was done.
/// </summary>
public class c_MainScr : MonoBehaviour {
    public static c_MainScr instance;
    /// <summary>
    /// While set, the smoke car stays at its spawn point.
    /// </summary>
    public static bool endGame;

    public bool GameFinish, gameStart, coinsStart, missCoins, smoked;
    public int chekWayMiss1 = -1, chekWayMiss2 = -1, chekWayMiss3, chekWayMiss4 = -1;
    public bool missComplet1, missComplet2, missComplet3, missComplet4;
    public c_sound p_sound;

    void Awake() {
        instance = this;
    }
}
