/*
 * Data for one tray slot: its sort order, anchor transform, held dish, busy flag and a mover
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PodnosFoodPlace {
    public int orderInLayer;
    public Transform positionOnPodnos;
    public Scene8_Food currentFood;
    public bool isBusy = false;
    public IEnumerator mover;

}
