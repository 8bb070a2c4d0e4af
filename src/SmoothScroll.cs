/*
 * Marks a row item; isNeedScroll decides whether the row keeps it.
 */
using UnityEngine;

public class SmoothScroll : MonoBehaviour {

  public bool isNeedScroll = true;
}
