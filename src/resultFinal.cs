using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The result panel of a car round: f_finGame shows it with each mission's outcome from c_MainScr.
/// </summary>
public class resultFinal : MonoBehaviour {
    public GameObject panel;
    public Text txt_result;

    public void f_finGame() {
        panel.SetActive(true);
        c_MainScr m = c_MainScr.instance;
        txt_result.text = "car 1: " + (m.missComplet1 ? "done" : "-") + " (" + m.chekWayMiss1 + ")"
            + "\ncar 2: " + (m.missComplet2 ? "done" : "-") + " (" + m.chekWayMiss2 + ")"
            + "\nrain: " + (m.missComplet3 ? "done" : "-") + " (" + m.chekWayMiss3 + ")"
            + "\nsmoke: " + (m.missComplet4 ? "done" : "-") + " (" + m.chekWayMiss4 + ")";
    }
}
