using UnityEngine;

/// <summary>
/// The coin lane's spawner. c_Second only holds a reference to it; the coin lane itself is driven
/// by c_Second through c_MainScr.instance.coinsStart.
/// </summary>
public class c_bonusCoins : MonoBehaviour {
}
