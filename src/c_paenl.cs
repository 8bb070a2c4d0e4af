using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dashboard: each button switches its part on and off. The purple button makes a blocked car 2
/// change lane, the roof must be open in the rain, and the window open for the smoke car.
/// </summary>
public class c_paenl : MonoBehaviour {
    public bool b_bt_purple, roofOpen, windowOpen;

    void Start() {
        GameObject.Find("ButtonPurple").GetComponent<Button>().onClick.AddListener(() => { b_bt_purple = !b_bt_purple; });
        GameObject.Find("ButtonRoof").GetComponent<Button>().onClick.AddListener(() => { roofOpen = !roofOpen; });
        GameObject.Find("ButtonWindow").GetComponent<Button>().onClick.AddListener(() => { windowOpen = !windowOpen; });
    }
}
