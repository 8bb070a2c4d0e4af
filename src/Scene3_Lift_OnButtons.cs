/*
 * Panel button data: floor number, phrase key, door decoration, plus a hint animation trigger.
 */
using UnityEngine;

public class Scene3_Lift_OnButtons : MonoBehaviour
{
    [Range(1, 12)]
    public int number;

    public string phrase;

    public GameObject goDoorDecoration;

    public void HelperPlayAnim()
    {
        GetComponent<Animator>().Play("LiftButtonHelper");
    }
}
