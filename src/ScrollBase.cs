/*
 * Keeps the child objects of this transform in an endless horizontal row. Start gathers each
 * child's SmoothScroll into list_ALLitems and list_items and spaces them by distanceBetween; after
 * that only list_items is moved. Each frame Update wraps the outermost item round to the other end
 * and drops from list_items any item past the entry border that lacks an Entity or has
 * isNeedScroll off. It then moves the row by the finger delta, by decaying inertia, or by a fixed
 * step while Scene7.instance.busy holds. Drag and inertia state lives in static fields, and
 * GenderSort refills list_items and sets isNeedScroll for the active player.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollBase : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it points to whichever instance woke last.
    /// </summary>
    public static ScrollBase instance;
    /// <summary>
    /// Items currently moved and wrapped; items removed here stay in list_ALLitems and keep their
    /// last position.
    /// </summary>
    public List<SmoothScroll> list_items = new List<SmoothScroll>();
    public List<SmoothScroll> list_ALLitems = new List<SmoothScroll>();
    public float distanceBetween = 1.0f;

    /// <summary>
    /// Each inertia frame multiplies v3Delta by this; for example, a step of 0.5 becomes 0.45, then
    /// 0.405, and falls below fStopThreashold 0.01 after 38 frames.
    /// </summary>
    public float fResistanceFactor = 0.9f;
    public float fStopThreashold = 0.01f;

    /// <summary>
    /// Built in Start as the plane facing Vector3.forward through this object, so touch points
    /// become world positions and drag deltas are in world units.
    /// </summary>
    private Plane planeHit;
    private Vector3 v3StartPos;
    private Vector3 v3LastPos;
    private float fStartTime;
    public bool isAllowedMove = true;
    public SmoothScroll neighbourLeft = null;
    public SmoothScroll neighbourRight = null;

    public static bool bTranslating = false;
    public static bool bIsDragNow = false;
    public static bool bIsSelectDone = false;
    public static SmoothScroll currentChoice;

    public static Vector3 v3Delta = Vector3.zero;
    public static float dragX;

    private Transform BorderPosRight;
    private Transform BorderPosLeft;

    private SmoothScroll lastLeftMove;
    private SmoothScroll lastRightMove;

    private bool isLasrRightScroll = false;

    /// <summary>
    /// Projects the current pointer position onto planeHit and returns Vector3.zero when the ray
    /// does not hit the plane.
    /// </summary>
    private Vector3 GetHitPoint () {
        Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
        float fDist;
        if (planeHit.Raycast (ray, out fDist)) {
            return ray.GetPoint (fDist);
        } else {
            return Vector3.zero;
        }
    }

    /// <summary>
    /// Time spent dragging with a zero dragX; after one second the drag counts as a finished
    /// choice.
    /// </summary>
    float dragTimer = 0;

    /// <summary>
    /// Time since a touch was last seen; it is reset on every frame that has a touch, and auto
    /// scrolling waits until it passes 0.1 s.
    /// </summary>
    float timerNoAction = 0;

    void Awake () {
        instance = this;

        // The scene must contain objects named BorderPosLeft and BorderPosRight, or reading
        // .transform on the null result throws.
        BorderPosLeft = GameObject.Find("BorderPosLeft").transform;
        BorderPosRight = GameObject.Find("BorderPosRight").transform;
    }

    void Start () {
        planeHit = new Plane (Vector3.forward, transform.position);

        // Only direct children are taken, in hierarchy order, and each needs a SmoothScroll or the
        // list gets a null entry.
        foreach (Transform item in transform) {
            list_ALLitems.Add (item.GetComponent<SmoothScroll>());
            list_items.Add (item.GetComponent<SmoothScroll> ());
        }
        SetNeithbours ();
        SetDistancePoses ();

        // Starting values only; Update recomputes both from positions every frame.
        lastRightMove = list_items [0];
        lastLeftMove = list_items [list_items.Count - 1];
    }

    private void InitLayers () {
        StaticParams.SetLayer (transform, "Background");
        StaticParams.SetOrderInLayer (transform, 0);
    }

    private void SetNeithbours () {
    }

    /// <summary>
    /// Lines items up from item 0's x; for example, with item 0 at x = -3 and distanceBetween 1.5,
    /// the items land at -3, -1.5, 0 and 1.5, with y and z unchanged.
    /// </summary>
    private void SetDistancePoses () {
        for (int i = 0; i < list_items.Count; i++) {
            list_items [i].transform.position = new Vector3 (list_items [0].transform.position.x + i * distanceBetween,
                list_items [i].transform.position.y,
                list_items [i].transform.position.z);
        }
    }

    /// <summary>
    /// Returns the item with the smallest x; on ties the earlier item wins.
    /// </summary>
    private SmoothScroll FindLastLeftElement () {
        SmoothScroll lastItem = list_items [0];
        foreach (var item in list_items) {
            if (item.transform.position.x < lastItem.transform.position.x) {
                lastItem = item;
            }
        }
        return lastItem;
    }

    /// <summary>
    /// Returns the item with the largest x; on ties the earlier item wins.
    /// </summary>
    private SmoothScroll FindLastRightElement () {
        SmoothScroll lastItem = list_items [0];
        foreach (var item in list_items) {
            if (item.transform.position.x > lastItem.transform.position.x) {
                lastItem = item;
            }
        }
        return lastItem;
    }

    /// <summary>
    /// Returns the item with the largest x, which GenderSort uses as the anchor for appending items
    /// on the right.
    /// </summary>
    private SmoothScroll FindLastLeftMove () {
        SmoothScroll lastItem = list_items [0];
        foreach (var item in list_items) {
            if (item.transform.position.x > lastItem.transform.position.x) {
                lastItem = item;
            }
        }
        return lastItem;
    }

    /// <summary>
    /// Returns the item with the smallest x, which GenderSort uses as the anchor for prepending
    /// items on the left.
    /// </summary>
    private SmoothScroll FindLastRightMove () {
        SmoothScroll lastItem = list_items [0];
        foreach (var item in list_items) {
            if (item.transform.position.x < lastItem.transform.position.x) {
                lastItem = item;
            }
        }
        return lastItem;
    }

    void Update () {
        // While bIsSelectDone is set, wrapping and drag/inertia motion stop; only a touch release
        // later in Update clears it.
        if (!bIsSelectDone) {
            #region run char scroll part

            lastLeftMove = FindLastLeftElement ();
            lastRightMove = FindLastRightElement ();

            // The sign of dragX picks the direction, and zero keeps the previous one; auto
            // scrolling sets dragX to 0.02, which counts as rightward.
            if (dragX > 0) {
                isLasrRightScroll = true;
            } else if (dragX < 0) {
                isLasrRightScroll = false;
            }

            // Moving left: once the rightmost item has come inside the right border, the leftmost
            // item jumps to distanceBetween past it. For example, with distanceBetween 1 and the
            // rightmost at 4.9 inside a border at 5, the leftmost goes to 5.9. At most one item
            // wraps per frame.
            if (!isLasrRightScroll) {
                if (lastRightMove.transform.position.x < BorderPosRight.transform.position.x) {
                    lastLeftMove.transform.position = new Vector2 (lastRightMove.transform.position.x + distanceBetween, lastLeftMove.transform.position.y);
                }
            } else {
                if (lastLeftMove.transform.position.x > BorderPosLeft.transform.position.x) {
                    lastRightMove.transform.position = new Vector2 (lastLeftMove.transform.position.x - distanceBetween, lastRightMove.transform.position.y);
                }
            }

            // Checks the border where wrapped items enter, so an item that has been filtered out
            // is dropped before it scrolls into view.
            foreach (var item in list_items) {
                if (!isLasrRightScroll) {
                    if (item.transform.position.x > BorderPosRight.position.x) {
                        // The true argument makes inactive children count, so an item whose Entity
                        // is hidden is still kept.
                        if (!item.GetComponentInChildren<Entity>(true)) {
                            list_items.Remove (item);
                            // Leaving the loop straight after Remove avoids the exception a
                            // foreach throws when its list changes, so at most one item is dropped
                            // per frame.
                            break;
                        } else {
                            if (!item.isNeedScroll) {
                                list_items.Remove (item);
                                break;
                            }
                        }
                    } else {
                        // Items inside the border are switched on; nothing here switches them off
                        // again.
                        item.gameObject.SetActive (true);
                    }
                } else {
                    if (item.transform.position.x < BorderPosLeft.position.x) {
                        if (!item.GetComponentInChildren<Entity>(true)) {
                            list_items.Remove (item);
                            break;
                        }
                        if (!item.isNeedScroll) {
                            list_items.Remove (item);
                            break;
                        }
                    } else {
                        item.gameObject.SetActive (true);
                    }
                }
            }

            #endregion

            // dragX holds the x delta of the latest Moved touch and keeps that value until the next
            // Moved or Stationary touch.
            if (bIsDragNow) {
                //при драге
                for (int i = 0; i < list_items.Count; i++) {
                    list_items [i].transform.position = new Vector3 (
                        list_items [i].transform.position.x + dragX,
                        list_items [i].transform.position.y,
                        list_items [i].transform.position.z
                    );
                }

                //сброс при стопе драга
                if (dragX == 0) {
                    // A Moved event with zero x movement or a finger held still brings dragX to 0;
                    // one second of that ends the drag and sets bIsSelectDone.
                    dragTimer += Time.deltaTime;
                    if (dragTimer > 1.0f) {
                        dragTimer = 0.0f;
                        bIsDragNow = false;
                        bIsSelectDone = true;
                    }
                } else {
                    dragTimer = 0.0f;
                }

            } else if (bTranslating) {
                //перемещение
                for (int i = 0; i < list_items.Count; i++) {
                    list_items [i].transform.position = new Vector3 (
                        list_items [i].transform.position.x + v3Delta.x,
                        list_items [i].transform.position.y,
                        list_items [i].transform.position.z
                    );
                }

                //затухание
                v3Delta *= fResistanceFactor;
                // The check uses the whole vector, including y, although only x is applied to the
                // items.
                if (v3Delta.magnitude < fStopThreashold) {
                    bTranslating = false;
                }
            }
        }

        #region force scroling at palyer action

        // Runs even while bIsSelectDone is set, so a touch release can start scrolling again.
        if (Input.touchCount > 0) {
            timerNoAction = 0;
            //нажатие 1 пальца
            if (Input.GetTouch (0).phase == TouchPhase.Began) {
                // A new touch stops any inertia at once and records where and when the gesture
                // began.
                bTranslating = false;
                v3StartPos = GetHitPoint ();
                v3LastPos = v3StartPos;
                fStartTime = Time.time;
            }

            //точка контакта с сеном (простой способ определять, что в игру включился скрол)
            if (Input.GetTouch (0).phase == TouchPhase.Moved) {
                bIsDragNow = true;
                Vector3 touchPos = GetHitPoint ();
                // Per-event x movement on the plane, applied to every item in the drag branch on
                // the following Update.
                dragX = (touchPos - v3LastPos).x;
                v3LastPos = touchPos;
            }

            //палец стоит
            if (Input.GetTouch (0).phase == TouchPhase.Stationary) {
                dragX = 0;
            }

            //отпускание пальца
            if (Input.GetTouch (0).phase == TouchPhase.Ended) {
                bIsDragNow = false;
                bTranslating = true;
                v3Delta = GetHitPoint ();
                // Average velocity over the whole gesture, scaled to one frame. For example, 3
                // units in 0.5 s at deltaTime 0.02 gives 6 units/s × 0.02 = 0.12 per frame, which
                // then decays by fResistanceFactor.
                v3Delta = (v3Delta - v3StartPos) / (Time.time - fStartTime) * Time.deltaTime;
                bIsSelectDone = false;
                timerNoAction = 0;
            }
        } else {
            timerNoAction += Time.deltaTime;
        }

        // After 0.1 s without a touch, and only while Scene7.instance.busy is true, the row moves
        // 0.02 units to the right each frame, whatever the selection and drag flags say.
        if (timerNoAction > 0.1f) {
            if (Scene7.instance.busy) {
                dragX = 0.02f;

                //при драге
                for (int i = 0; i < list_items.Count; i++) {
                    list_items [i].transform.position = new Vector3 (
                        list_items [i].transform.position.x + dragX,
                        list_items [i].transform.position.y,
                        list_items [i].transform.position.z
                    );
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// First puts back every item that Update removed, appending it at the end; the Contains check
    /// keeps entries unique.
    /// </summary>
    public void GenderSort () {
        foreach (var item in list_ALLitems) {
            if (!list_items.Contains (item)) {
                list_items.Add (item);
            }
        }
        foreach (var item in list_items) {
            // Without an active player nothing is refiltered or moved; for each player type, the
            // matching flag on the child Entity sets isNeedScroll, and items without an Entity
            // keep their old value.
            if (Scene7.instance.currentActivePlayer) {
                if (Scene7.instance.currentActivePlayer.playerType == PlayerType.pEpa) {
                    if(item.GetComponentInChildren<Entity>(true)){
                    if (item.GetComponentInChildren<Entity> (true).forPepa) {
                        item.isNeedScroll = true;
                    } else {
                        item.isNeedScroll = false;
                    }
                  }
                } else if (Scene7.instance.currentActivePlayer.playerType == PlayerType.george) {
                    if(item.GetComponentInChildren<Entity>(true)){
                    if (item.GetComponentInChildren<Entity> (true).forGeorge) {
                        item.isNeedScroll = true;
                    } else {
                        item.isNeedScroll = false;
                    }
                  }
                } else if (Scene7.instance.currentActivePlayer.playerType == PlayerType.mama) {
                    if(item.GetComponentInChildren<Entity>(true)){
                    if (item.GetComponentInChildren<Entity> (true).forMama) {
                        item.isNeedScroll = true;
                    } else {
                        item.isNeedScroll = false;
                    }
                  }
                } else if (Scene7.instance.currentActivePlayer.playerType == PlayerType.pApa) {
                    if(item.GetComponentInChildren<Entity>(true)){
                    if (item.GetComponentInChildren<Entity> (true).forPApa) {
                        item.isNeedScroll = true;
                    } else {
                        item.isNeedScroll = false;
                    }
                  }
                }

                // This repositioning sits inside the per-item loop, so it repeats once per item.
                // After a leftward scroll, items past the left border are chained one
                // distanceBetween apart after the rightmost item; otherwise items past the right
                // border are chained before the leftmost item.
                if (!isLasrRightScroll) {
                    lastLeftMove = FindLastLeftMove ();

                    foreach (var element in list_items) {
                        if (element.transform.position.x < BorderPosLeft.position.x) {
                            element.transform.position = new Vector2 (lastLeftMove.transform.position.x + distanceBetween, element.transform.position.y);
                            lastLeftMove = element;
                        }
                    }
                } else {
                    lastRightMove = FindLastRightMove ();
                    foreach (var element in list_items) {
                        if (element.transform.position.x > BorderPosRight.position.x) {
                            element.transform.position = new Vector2 (lastRightMove.transform.position.x - distanceBetween, element.transform.position.y);
                            lastRightMove = element;
                        }
                    }
                }
            }
        }
    }

    private SmoothScroll FindTheFatestElement () {
        SmoothScroll fattest = list_items [0];
        foreach (var item in list_items) {
            if (item.transform.position.x > fattest.transform.position.x) {
                fattest = item;
            }
        }
        return fattest;
    }
}
