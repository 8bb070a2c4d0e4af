using UnityEngine;

/// <summary>
/// Starts the round's road events one after another: the first when the round starts, each next one
/// when c_Second asks for it (Invoke "f_game") as a car, the smoke car or the rain leaves. The coin
/// lane is not asked for again by c_Second, so after it the next event is asked for here.
/// </summary>
public class c_game : MonoBehaviour {
    public c_Second second_scr;

    void Start() {
        c_MainScr.instance.gameStart = true;
        f_game();
    }

    public void f_game() {
        switch (Random.Range(0, 5)) {
            case 0: second_scr.f_checkAwAy(); break;
            case 1: second_scr.f_checkAwAy2(); break;
            case 2: second_scr.f_checkAwAy3(); Invoke("f_game", 1.5f); break;
            case 3: second_scr.f_checkAwAy4(); break;
            case 4: second_scr.f_rainOn(); break;
        }
    }
}
