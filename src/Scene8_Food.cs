/*
 * Per-dish component that records its parent as the home position and its sprite's sorting order
 * and layer in Start. Unless controlIsHard is set, a hint loop checks every 0.7 s: a free wanted
 * dish plays the FoodHelper animation on its Helper child, and a dish on the tray or the table
 * plays HelperNone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Scene8_Food: MonoBehaviour {


    public int foodId;
    public FoodState currentState = FoodState.none;
    public Transform defaultPosition;
    public bool busyMove = false;
    public int defaultOrderInLayer;
    public string defaulsSortingLayer;
    private Animator animHelper;
    private bool controlIsHard = false;
    public bool isThisWantedFood = false;

    void Awake() {
        controlIsHard = PlayerPrefs.GetInt("controlIsHard") == 0 ? true : false;
        controlIsHard = false;
        animHelper = transform.Find("Helper").GetComponent<Animator>();
    }

    void Start () {
        defaultPosition = transform.parent;
        defaultOrderInLayer = GetComponent<SpriteRenderer>().sortingOrder;
        defaulsSortingLayer = GetComponent<SpriteRenderer>().sortingLayerName;

        if (!controlIsHard) {
            StartCoroutine(Helper());
        }
    }

    private IEnumerator Helper() {

        while(true) {
            yield return new WaitForSeconds(0.7f);

            // The loop ends for good the first time the dish is found unwanted, so setting the
            // flag later restarts no hints.
            if (!isThisWantedFood) {
                break;
            }

            switch(currentState) {
                case FoodState.none:
                    animHelper.Play("FoodHelper");
                    break;
                case FoodState.onPodnos:
                    animHelper.Play("HelperNone");
                    break;
                case FoodState.onTablica:
                    animHelper.Play("HelperNone");
                    break;
                default:
                    break;
            }
        }

    }

}
