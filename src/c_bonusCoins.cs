using UnityEngine;

/// <summary>
/// The coin lane's spawner, which c_Second holds a reference to: it runs while
/// c_MainScr.instance.coinsStart is set.
/// </summary>
public class c_bonusCoins : MonoBehaviour {
}
