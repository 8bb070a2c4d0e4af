/*
 * Runs one round of a three-lane driving scene. The player's car steers between the top, center
 * and down lanes, and mission cars and a coin pickup are placed into lanes. Each of these is
 * tracked by a me_positionPlayer value, and spawn checks and movement routines compare those
 * values to keep them from sharing a lane. Movement and waiting run as coroutines started and
 * stopped by their string names, so renaming a method breaks every StartCoroutine and
 * StopCoroutine call that names it. A mission that finishes schedules game_scr.f_game 1.5 seconds
 * later, and a menu tap or f_endOfGame resets all of this state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class c_Second : MonoBehaviour {
    /// <summary>
    /// Lane of the player's car. The f_goTo* routines update it only when the car arrives, so
    /// during a lane change it still names the lane the car left.
    /// </summary>
    public me_positionPlayer pos_Blue_car;
    /// <summary>
    /// Lane of mission car 1, or notUse while no car 1 is on the road; the spawn checks only start
    /// when it is notUse.
    /// </summary>
    public me_positionPlayer pos_Mission_car;
    /// <summary>
    /// Lane of mission car 2, which is shared by the normal and the smoke mission; notUse while
    /// free.
    /// </summary>
    public me_positionPlayer pos_Mission_car2;
    /// <summary>
    /// Lane of the coins. f_goToTop, f_goToCenter and f_goToDown do not turn back from a busy lane
    /// when the coins are in it.
    /// </summary>
    public me_positionPlayer pos_coints;

    /// <summary>
    /// Each lane's waypoints. Indices 0 to 3 are read, so every lane list needs at least four
    /// entries.
    /// </summary>
    public List<Transform> ml_topRoadPoints = new List<Transform>();
    public List<Transform> ml_centerRoadPoints = new List<Transform>();
    public List<Transform> ml_downRoadPoints = new List<Transform>();
    /// <summary>
    /// Working paths for car 1, car 2 and the coins. Car 1 enters at index 0, waits at 1, leaves
    /// toward 2 and signals near 3. Car 2 enters at 2, waits at 3, leaves toward 0 and signals near
    /// 1.
    /// </summary>
    public List<Transform> ml_wayForCarMIiss = new List<Transform>();
    public List<Transform> ml_wayForCarMIiss2 = new List<Transform>();
    public List<Transform> ml_wayForCarMIiss3 = new List<Transform>();
    /// <summary>
    /// Pool of car objects. f_missinCarMix draws indices 0 to 12 from it, so it needs at least 13
    /// entries.
    /// </summary>
    public List<GameObject> ml_missionCars = new List<GameObject>();
    /// <summary>
    /// Shuffled order in which cars are used, rebuilt by f_missinCarMix with 50 entries. nomberCar
    /// wraps at 45, so the last five are never read.
    /// </summary>
    public List<GameObject> ml_missionOneCars = new List<GameObject>();

    public ParticleSystem ef_1;
    Ray ray;
    RaycastHit hit;
    Ray m_ray;
    public GameObject pos_center, pos_top, pos_down, ob_car, ob_carToMission, ob_carToMission2;
    public Animator animRuder;
    public GameObject ob_rain;
    public c_paenl panel_scr;
    public c_game game_scr;
    /// <summary>
    /// miss1 to miss4 mark a running mission of each kind. miss2 and miss4 block each other because
    /// both use car 2. Within this class the b_street flags are set true only by car 2's
    /// lane-change routines.
    /// </summary>
    public bool 
        CarMis1_use, 
        CarMis2_use, 
        miss1, 
        miss2,
        miss3,
        miss4,
        missCoins, 
        b_street1Use,
        b_street2Use,
        b_street3Use,
        b_carChengeStreet;


    /// <summary>
    /// The three lanes plus notUse, which marks something as not on the road.
    /// </summary>
    public enum me_positionPlayer {
        top,
        down,
        center,
        notUse
    };

    /// <summary>
    /// Parking spot where a mission car is moved after it leaves the road.
    /// </summary>
    public GameObject pos_idle;
    /// <summary>
    /// True while the player's car is changing lanes. It blocks the wheel buttons and the tap
    /// raycast in Update.
    /// </summary>
    public bool b_carMoov;
    /// <summary>
    /// Index of the next car in ml_missionOneCars, shared by car 1 and car 2 picks.
    /// </summary>
    int nomberCar;
    public AudioSource aud_rain, 
        aud_starDell, 
        aud_mis1, 
        aud_mis2, 
        aud_mis3,
        aud_mis4,
        aud_rain1;

    public resultFinal res_panel_moov;
    /// <summary>
    /// Copy of GameFinish that Update refreshes every frame.
    /// </summary>
    public bool fin;
    public c_bonusCoins coinsBounus_scr;

    void Start() {
        c_global.instance.endGame = true;
        // Places the player logically in the center lane. The transform is not moved here.
        pos_Blue_car = me_positionPlayer.center;
        // The shuffle must run before any mission is spawned, because f_carMission, f_carMission2
        // and f_carMissionWSmoke index ml_missionOneCars.
        f_missinCarMix();


        // The left wheel moves the car up one lane (center to top, down to center). From top
        // nothing happens.
        GameObject.Find("ButtonLeftSideRul").GetComponent<Button>().onClick.AddListener(() => {
            // The wheel acts only while the car is not changing lanes, as the menu tap waits for.
            if (b_carMoov == true) return;
            // Both ifs read the same pos_Blue_car, which the started coroutine changes only on
            // arrival, so one tap starts at most one move.
            if (pos_Blue_car == me_positionPlayer.center ) {
                animRuder.Play("ruderLeft");
                StartCoroutine("f_goToTop");
            }
            if (pos_Blue_car == me_positionPlayer.down) {
                animRuder.Play("ruderLeft");
                StartCoroutine("f_goToCenter");
            }
        });
        // The right wheel moves the car down one lane (center to down, top to center). From down
        // nothing happens.
        GameObject.Find("ButtonRightSideRul").GetComponent<Button>().onClick.AddListener(() => {
            if (b_carMoov == true) return;
            if (pos_Blue_car == me_positionPlayer.center) {
                animRuder.Play("ruderRight");
                StartCoroutine("f_goToDown");
            }
            if (pos_Blue_car == me_positionPlayer.top) {
                animRuder.Play("ruderRight");
                StartCoroutine("f_goToCenter");
            }
        });
    }

    // Update is called once per frame
    void Update() {
        // While the round is finished, this runs on every frame. f_rainOff is called each time and
        // coinsStart is held false.
        if (c_MainScr.instance.GameFinish) {
            fin = true;
            f_rainOff();
            c_MainScr.instance.coinsStart = false;
        } else {
            fin = false;
        }

        // Taps are ignored during a lane change or after the round has finished. The ray reaches
        // at most 500 units.
        if (Input.GetMouseButtonDown(0) && b_carMoov == false && c_MainScr.instance.GameFinish == false) {
            //give ray a location
            m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            //shoot ray
            if (Physics.Raycast(m_ray, out hit, 500)) {
                //do something with raycast info
                Text new_debag = GameObject.Find("TextTest2").GetComponent<Text>();
                // Appends the hit collider's tag on a new line to the TextTest2 label, so the
                // label keeps growing with each tap.
                new_debag.text = new_debag.text + "\n    " + hit.collider.tag;

                // A tap on the menu object ends the round at once. It clears every lane and
                // mission flag and calls the result panel, then the ad call on c_global.
                if (hit.collider.CompareTag("buttonMenu")) {
                    pos_Mission_car = me_positionPlayer.notUse;
                    pos_Mission_car2 = me_positionPlayer.notUse;
                    pos_coints = me_positionPlayer.notUse;
                    miss1 = false;
                    miss2 = false;
                    miss3 = false;
                    miss4 = false;
                    b_street1Use = false;
                    b_street2Use = false;
                    b_street3Use = false;
                    CarMis1_use = false;
                    CarMis2_use = false;
                    missCoins = false;
                    pos_coints = me_positionPlayer.notUse;
                    res_panel_moov.f_finGame();
                    c_MainScr.instance.gameStart = false;
                    // StopAllCoroutines halts every move and wait routine on this component. The
                    // CancelInvoke calls drop pending spawn retries here and any f_game call
                    // already scheduled on game_scr.
                    StopAllCoroutines();
                    CancelInvoke();
                    game_scr.CancelInvoke();
                    c_MainScr.instance.GameFinish = true;
                    c_global.instance.f_showReklama();
                    // ********Чтобы переместить наш автомобиль в стартовое положение***********
                    ob_car.transform.position = pos_center.transform.position;
                    // The transform was snapped to pos_center just above, so the lane value is set
                    // to match.
                    pos_Blue_car = me_positionPlayer.center;
                    b_carMoov = false;
                }
                if (hit.collider.CompareTag("left side rul")) {
                }
                if (hit.collider.CompareTag("right side rul")) {
                }
            }
        }
    }
    /// <summary>
    /// Same reset as the menu tap, but without the result panel or the ad call. It also clears the
    /// mission car references.
    /// </summary>
    public void f_endOfGame() {
        //*******чтобы переместить наш автомобиль в стартовое положение***********
        b_carMoov = false;
        ob_car.transform.position = pos_center.transform.position;
        pos_Blue_car = me_positionPlayer.center;

        pos_Mission_car = me_positionPlayer.notUse;
        pos_Mission_car2 = me_positionPlayer.notUse;
        pos_coints = me_positionPlayer.notUse;
        // Clearing these lets f_carMission and f_carMission2 compare picks against null instead of
        // a car from the last round.
        ob_carToMission = null;
        ob_carToMission2 = null;
        miss1 = false;
        miss2 = false;
        miss3 = false;
        miss4 = false;
        b_street1Use = false;
        b_street2Use = false;
        b_street3Use = false;
        CarMis1_use = false;
        CarMis2_use = false;
        missCoins = false;
        pos_coints = me_positionPlayer.notUse;
        c_MainScr.instance.gameStart = false;
        StopAllCoroutines();
        CancelInvoke();
        game_scr.CancelInvoke();
        c_MainScr.instance.GameFinish = true;
    }

    public void f_checkAwAy() {
        // Runs only when car 1 is idle (miss1 false and lane notUse). Because pos_Mission_car is
        // notUse, the middle test passes only if car 2 or the coins are notUse too.
        if (miss1 == false && (pos_Mission_car == pos_Mission_car2 || pos_Mission_car == pos_coints) && pos_Mission_car == me_positionPlayer.notUse) {
            // The integer Range excludes its upper bound, so z is 0, 1 or 2: center, top or down.
            int z = UnityEngine.Random.Range(0, 3);
            // The path is rebuilt from scratch, so index 0 to 3 always hold the chosen lane.
            ml_wayForCarMIiss.Clear();
            if (z == 0) {
                ml_wayForCarMIiss.Insert(0, ml_centerRoadPoints[0]);
                ml_wayForCarMIiss.Insert(1, ml_centerRoadPoints[1]);
                ml_wayForCarMIiss.Insert(2, ml_centerRoadPoints[2]);
                ml_wayForCarMIiss.Insert(3, ml_centerRoadPoints[3]);
                pos_Mission_car = me_positionPlayer.center;
            }
            if (z == 1) {
                ml_wayForCarMIiss.Insert(0, ml_topRoadPoints[0]);
                ml_wayForCarMIiss.Insert(1, ml_topRoadPoints[1]);
                ml_wayForCarMIiss.Insert(2, ml_topRoadPoints[2]);
                ml_wayForCarMIiss.Insert(3, ml_topRoadPoints[3]);
                pos_Mission_car = me_positionPlayer.top;
            }
            if (z == 2) {
                ml_wayForCarMIiss.Insert(0, ml_downRoadPoints[0]);
                ml_wayForCarMIiss.Insert(1, ml_downRoadPoints[1]);
                ml_wayForCarMIiss.Insert(2, ml_downRoadPoints[2]);
                ml_wayForCarMIiss.Insert(3, ml_downRoadPoints[3]);
                pos_Mission_car = me_positionPlayer.down;
            }
            // A lane used by car 2, the coins or the player is rejected. For example, with the
            // player in top and z = 1, the lane goes back to notUse and the check runs again one
            // second later.
            if (pos_Mission_car == pos_Mission_car2
                || pos_Mission_car == pos_coints
                || pos_Mission_car == pos_Blue_car) {
                pos_Mission_car = me_positionPlayer.notUse;
                Invoke("f_checkAwAy", 1);
            } else {
                // The clip is set before f_carMission plays it for a car that has to stop.
                aud_mis1.clip = c_MainScr.instance.p_sound.ml_actionMadamGazel[12];
                f_carMission();
            }
        }
    }
    public void f_checkAwAy2() {
        // Unlike car 1, the lane check for car 2 does not test the player's lane, so car 2 may
        // spawn where the player is and then stop and wait.
        if (miss2 == false && miss4 == false && (pos_Mission_car2 == pos_Mission_car || pos_Mission_car2 == pos_coints) && pos_Mission_car2 == me_positionPlayer.notUse) {
            int z = UnityEngine.Random.Range(0, 3);
            ml_wayForCarMIiss2.Clear();
            if (z == 0) {
                ml_wayForCarMIiss2.Insert(0, ml_centerRoadPoints[0]);
                ml_wayForCarMIiss2.Insert(1, ml_centerRoadPoints[1]);
                ml_wayForCarMIiss2.Insert(2, ml_centerRoadPoints[2]);
                ml_wayForCarMIiss2.Insert(3, ml_centerRoadPoints[3]);
                pos_Mission_car2 = me_positionPlayer.center;
            }
            if (z == 1) {
                ml_wayForCarMIiss2.Insert(0, ml_topRoadPoints[0]);
                ml_wayForCarMIiss2.Insert(1, ml_topRoadPoints[1]);
                ml_wayForCarMIiss2.Insert(2, ml_topRoadPoints[2]);
                ml_wayForCarMIiss2.Insert(3, ml_topRoadPoints[3]);

                pos_Mission_car2 = me_positionPlayer.top;
            }
            if (z == 2) {
                ml_wayForCarMIiss2.Insert(0, ml_downRoadPoints[0]);
                ml_wayForCarMIiss2.Insert(1, ml_downRoadPoints[1]);
                ml_wayForCarMIiss2.Insert(2, ml_downRoadPoints[2]);
                ml_wayForCarMIiss2.Insert(3, ml_downRoadPoints[3]);
                pos_Mission_car2 = me_positionPlayer.down;
            }
            // Only car 1 and the coins are checked here. On a clash the lane is released and the
            // pick is retried after one second.
            if (pos_Mission_car == pos_Mission_car2 || pos_Mission_car2 == pos_coints) {
                pos_Mission_car2 = me_positionPlayer.notUse;
                Invoke("f_checkAwAy2", 1);
            } else {
                aud_mis2.clip = c_MainScr.instance.p_sound.ml_actionMadamGazel[5];
                f_carMission2();
            }
        }
    }
    public void f_checkAwAy4() {
        // Same lane pick as f_checkAwAy2, shared with car 2, but it starts the smoke mission
        // instead.
        if (miss2 == false && miss4 == false && (pos_Mission_car2 == pos_Mission_car || pos_Mission_car2 == pos_coints) && pos_Mission_car2 == me_positionPlayer.notUse) {
            int z = UnityEngine.Random.Range(0, 3);
            ml_wayForCarMIiss2.Clear();
            if (z == 0) {
                ml_wayForCarMIiss2.Insert(0, ml_centerRoadPoints[0]);
                ml_wayForCarMIiss2.Insert(1, ml_centerRoadPoints[1]);
                ml_wayForCarMIiss2.Insert(2, ml_centerRoadPoints[2]);
                ml_wayForCarMIiss2.Insert(3, ml_centerRoadPoints[3]);
                pos_Mission_car2 = me_positionPlayer.center;
            }
            if (z == 1) {
                ml_wayForCarMIiss2.Insert(0, ml_topRoadPoints[0]);
                ml_wayForCarMIiss2.Insert(1, ml_topRoadPoints[1]);
                ml_wayForCarMIiss2.Insert(2, ml_topRoadPoints[2]);
                ml_wayForCarMIiss2.Insert(3, ml_topRoadPoints[3]);
                pos_Mission_car2 = me_positionPlayer.top;
            }
            if (z == 2) {
                ml_wayForCarMIiss2.Insert(0, ml_downRoadPoints[0]);
                ml_wayForCarMIiss2.Insert(1, ml_downRoadPoints[1]);
                ml_wayForCarMIiss2.Insert(2, ml_downRoadPoints[2]);
                ml_wayForCarMIiss2.Insert(3, ml_downRoadPoints[3]);
                pos_Mission_car2 = me_positionPlayer.down;
            }
            if (pos_Mission_car == pos_Mission_car2 || pos_Mission_car2 == pos_coints) {
                pos_Mission_car2 = me_positionPlayer.notUse;
                // Retries itself by name, so the retry stays a smoke mission.
                Invoke("f_checkAwAy4", 1);
            } else {
                aud_mis4.clip = c_MainScr.instance.p_sound.ml_actionMadamGazel[4];
                f_carMissionWSmoke();
            }
        }
    }
    public void f_checkAwAy3() {
        // Clears the flag on the main script on every call, including each one-second retry.
        c_MainScr.instance.missCoins = false;
        // A new lane is picked only while coins have not started and the coins lane is notUse.
        // Otherwise only the check below runs.
        if (c_MainScr.instance.coinsStart == false
            && (pos_coints != pos_Mission_car2
            || pos_coints != pos_Mission_car
            || pos_coints != pos_Blue_car)
            && pos_coints == me_positionPlayer.notUse) {
            int z = UnityEngine.Random.Range(0, 3);
            ml_wayForCarMIiss3.Clear();
            if (z == 0) {
                ml_wayForCarMIiss3.Insert(0, ml_centerRoadPoints[0]);
                ml_wayForCarMIiss3.Insert(1, ml_centerRoadPoints[1]);
                ml_wayForCarMIiss3.Insert(2, ml_centerRoadPoints[2]);
                ml_wayForCarMIiss3.Insert(3, ml_centerRoadPoints[3]);
                pos_coints = me_positionPlayer.center;
            }
            if (z == 1) {
                ml_wayForCarMIiss3.Insert(0, ml_topRoadPoints[0]);
                ml_wayForCarMIiss3.Insert(1, ml_topRoadPoints[1]);
                ml_wayForCarMIiss3.Insert(2, ml_topRoadPoints[2]);
                ml_wayForCarMIiss3.Insert(3, ml_topRoadPoints[3]);
                pos_coints = me_positionPlayer.top;
            }
            if (z == 2) {
                ml_wayForCarMIiss3.Insert(0, ml_downRoadPoints[0]);
                ml_wayForCarMIiss3.Insert(1, ml_downRoadPoints[1]);
                ml_wayForCarMIiss3.Insert(2, ml_downRoadPoints[2]);
                ml_wayForCarMIiss3.Insert(3, ml_downRoadPoints[3]);
                pos_coints = me_positionPlayer.down;
            }
        }
        // Checked even when no lane was picked. For example, with coinsStart true and pos_coints
        // notUse, this reschedules every second until coinsStart turns false.
        if (pos_coints == pos_Mission_car2
            || pos_coints == pos_Mission_car
            || pos_coints == pos_Blue_car
            || pos_coints == me_positionPlayer.notUse) {
            pos_coints = me_positionPlayer.notUse;
            Invoke("f_checkAwAy3", 1);
        } else {
            // missCoins makes the start happen once. It stays true until a menu tap or f_endOfGame
            // clears it.
            if (missCoins == false) {
                if (c_MainScr.instance.GameFinish == false) {
                    c_MainScr.instance.coinsStart = true;
                    missCoins = true;
                }
            }
        }
    }

    /// <summary>
    /// Moves the player's car to the top lane at 2 units per second and ends within 0.01 units of
    /// pos_top.
    /// </summary>
    public IEnumerator f_goToTop() {
        b_carMoov = true;
        while (Vector3.Distance(ob_car.transform.position, pos_top.transform.position) > 0.01f) {
            // Within 2 units of the top lane, if that lane is flagged busy and the coins are not
            // in it, f_goBack starts. It can start again on later frames until f_goBack stops this
            // routine by name.
            if (Vector3.Distance(ob_car.transform.position, pos_top.transform.position) < 2f
                && b_street1Use == true
                && pos_coints != me_positionPlayer.top) {
                StartCoroutine("f_goBack");
            }
            ob_car.transform.position = Vector3.MoveTowards(ob_car.transform.position, pos_top.transform.position, Time.deltaTime * 2);
            yield return null;
        }
        // Snaps z to 2 on arrival. The center and down routines snap to 0 and -2, and f_goBack
        // uses the same values.
        ob_car.transform.position = new Vector3(ob_car.transform.position.x, ob_car.transform.position.y, 2);
        // Only now does the lane value change. Until here, spawn checks and f_goBack still see the
        // old lane.
        pos_Blue_car = me_positionPlayer.top;
        b_carMoov = false;
    }
    /// <summary>
    /// Moves toward pos_center at 2 units per second. It turns back if the center lane is flagged
    /// busy and the coins are not there.
    /// </summary>
    public IEnumerator f_goToCenter() {
        b_carMoov = true;
        while (Vector3.Distance(ob_car.transform.position, pos_center.transform.position) > 0.01f) {
            if (Vector3.Distance(ob_car.transform.position, pos_center.transform.position) < 2f
                && b_street2Use == true
                && pos_coints != me_positionPlayer.center) {
                StartCoroutine("f_goBack");
            }
            ob_car.transform.position = Vector3.MoveTowards(ob_car.transform.position, pos_center.transform.position, Time.deltaTime * 2);
            yield return null;
        }
        ob_car.transform.position = new Vector3(ob_car.transform.position.x, ob_car.transform.position.y, 0);
        pos_Blue_car = me_positionPlayer.center;
        b_carMoov = false;
    }
    /// <summary>
    /// Moves toward pos_down at 2 units per second. It turns back if the down lane is flagged busy
    /// and the coins are not there.
    /// </summary>
    public IEnumerator f_goToDown() {
        b_carMoov = true;
        while (Vector3.Distance(ob_car.transform.position, pos_down.transform.position) > 0.01f) {
            if (Vector3.Distance(ob_car.transform.position, pos_down.transform.position) < 2f
                && b_street3Use == true
                && pos_coints != me_positionPlayer.down) {
                StartCoroutine("f_goBack");
            }
            ob_car.transform.position = Vector3.MoveTowards(ob_car.transform.position, pos_down.transform.position, Time.deltaTime * 2);
            yield return null;
        }
        ob_car.transform.position = new Vector3(ob_car.transform.position.x, ob_car.transform.position.y, -2);
        pos_Blue_car = me_positionPlayer.down;
        b_carMoov = false;
    }

    /// <summary>
    /// Returns the player's car to the lane it left, which is still stored in pos_Blue_car. For
    /// example, moving from center to top, pos_Blue_car is still center, so the center branch stops
    /// f_goToTop and f_goToDown and drives back at 3 units per second.
    /// </summary>
    public IEnumerator f_goBack() {
        // The car left the down lane, which can only happen on a move toward center. Mission cars
        // in center play their "fright" animation.
        if (pos_Blue_car == me_positionPlayer.down) {
            ob_car.transform.position = new Vector3(ob_car.transform.position.x, ob_car.transform.position.y, -2);
            if (pos_Mission_car == me_positionPlayer.center) {
                ob_carToMission.GetComponentInChildren<Animator>().Play("fright");
            }
            if (pos_Mission_car2 == me_positionPlayer.center) {
                ob_carToMission2.GetComponentInChildren<Animator>().Play("fright");
            }
            // Stopping f_goToCenter on every frame keeps it from pulling the car forward again
            // while it is turned back.
            while (Vector3.Distance(ob_car.transform.position, pos_down.transform.position) > 0.01f) {
                StopCoroutine("f_goToCenter");
                ob_car.transform.position = Vector3.MoveTowards(ob_car.transform.position, pos_down.transform.position, Time.deltaTime * 3);
                yield return null;
            }
        }
        if (pos_Blue_car == me_positionPlayer.top) {
            ob_car.transform.position = new Vector3(ob_car.transform.position.x, ob_car.transform.position.y, 2);
            if (pos_Mission_car == me_positionPlayer.center) {
                ob_carToMission.GetComponentInChildren<Animator>().Play("fright");
            }
            if (pos_Mission_car2 == me_positionPlayer.center) {
                ob_carToMission2.GetComponentInChildren<Animator>().Play("fright");
            }
            while (Vector3.Distance(ob_car.transform.position, pos_top.transform.position) > 0.01f) {
                StopCoroutine("f_goToCenter");
                ob_car.transform.position = Vector3.MoveTowards(ob_car.transform.position, pos_top.transform.position, Time.deltaTime * 3);
                yield return null;
            }
        }
        // The car left center for top or down, so mission cars in either outer lane play "fright".
        if (pos_Blue_car == me_positionPlayer.center) {
            if (pos_Mission_car == me_positionPlayer.down || pos_Mission_car == me_positionPlayer.top) {
                ob_carToMission.GetComponentInChildren<Animator>().Play("fright");
            }
            if (pos_Mission_car2 == me_positionPlayer.down || pos_Mission_car2 == me_positionPlayer.top) {
                ob_carToMission2.GetComponentInChildren<Animator>().Play("fright");
            }
            while (Vector3.Distance(ob_car.transform.position, pos_center.transform.position) > 0.01f) {
                StopCoroutine("f_goToTop");
                StopCoroutine("f_goToDown");

                ob_car.transform.position = Vector3.MoveTowards(ob_car.transform.position, pos_center.transform.position, Time.deltaTime * 3);
                yield return null;
            }
            // Snaps x and y to pos_center and z to 0, matching what f_goToCenter sets on arrival.
            ob_car.transform.position = new Vector3(pos_center.transform.position.x, pos_center.transform.position.y, 0);
        }
        // Lane changes are unblocked only after the return is complete.
        b_carMoov = false;
    }

    /// <summary>
    /// Spawns car 1 on the path that f_checkAwAy built. It stops any earlier exit routine, so only
    /// one exit routine moves car 1 at a time.
    /// </summary>
    public void f_carMission() {
        c_MainScr.instance.missComplet1 = false;
        StopCoroutine("f_carMisGoToOut");
        // Takes the next car in the shuffled order, then advances the index. With nomberCar at 44,
        // this uses entry 44 and the index wraps to 0.
        ob_carToMission = ml_missionOneCars[nomberCar];
        nomberCar++;
        if (nomberCar == 45) {
            nomberCar = 0;
        }
        // If the pick is the object car 2 is using, this recurses. nomberCar has already advanced,
        // so the retry takes the next entry.
        if (ob_carToMission != ob_carToMission2) {
            ob_carToMission.transform.position = ml_wayForCarMIiss[0].position;
            // When called from f_checkAwAy the lanes always differ, so the car drives straight
            // through. Waiting starts later in f_carMisGoToOut if the player moves into its lane.
            if (pos_Blue_car == pos_Mission_car) {
                miss1 = true;
                StartCoroutine("f_carMisGoToCenter");
                aud_mis1.Play();
            } else {
                // Sets 3 for a car that never stopped. f_checkFreeWay plays its star sound only
                // for counts 1 and 2.
                c_MainScr.instance.chekWayMiss1 = 3;
                miss1 = true;
                StartCoroutine("f_carMisGoToOut");
            }

        } else {
            f_carMission();
        }
    }

    /// <summary>
    /// Drives car 1 to waypoint 1 at 2 units per second, signals, and hands over to the 3-second
    /// checker.
    /// </summary>
    public IEnumerator f_carMisGoToCenter() {
        while (Vector3.Distance(ob_carToMission.transform.position, ml_wayForCarMIiss[1].position) > 0.01f) {
            ob_carToMission.transform.position = Vector3.MoveTowards(ob_carToMission.transform.position, ml_wayForCarMIiss[1].position, Time.deltaTime * 2);
            yield return null;
        }
        ob_carToMission.GetComponentInChildren<Animator>().Play("signal");
        StartCoroutine("f_checkFreeWay");
    }
    /// <summary>
    /// Re-checks every 3 seconds while the player stays in car 1's lane. Once the lane is free, the
    /// car leaves and mission 1 counts as complete.
    /// </summary>
    public IEnumerator f_checkFreeWay() {
        yield return new WaitForSeconds(3);
        if (pos_Mission_car == pos_Blue_car) {
            // Counts each blocked check. Starting from -1, which the last exit left, the checks
            // give 0 (no sound), then 1 and 2 (star sound), then 3 and higher (no sound).
            c_MainScr.instance.chekWayMiss1++;
            if (c_MainScr.instance.chekWayMiss1 < 3
                && c_MainScr.instance.chekWayMiss1 > 0) {
                aud_starDell.Play();
            }

            Animator anim_car = ob_carToMission.GetComponentInChildren<Animator>();
            anim_car.Play("signal");
            int z = 0;
            // Picks one of three clips with equal chance.
            z = UnityEngine.Random.Range(0, 3);
            if (z == 0) {
                aud_mis1.clip = c_MainScr.instance.p_sound.ml_actionMadamGazel[10];
                aud_mis1.Play();
            }
            if (z == 1) {
                aud_mis1.clip = c_MainScr.instance.p_sound.ml_actionMadamGazel[0];
                aud_mis1.Play();
            }
            if (z == 2) {
                aud_mis1.clip = c_MainScr.instance.p_sound.ml_actionMadamGazel[1];
                aud_mis1.Play();
            }

            // Restarts itself by name, which waits another 3 seconds before the next check.
            StartCoroutine("f_checkFreeWay", 4);
        } else {
            // Reached only after car 1 stopped at waypoint 1, so only a car that waited sets
            // missComplet1.
            StartCoroutine("f_carMisGoToOut");
            c_MainScr.instance.missComplet1 = true;
        }
    }

    /// <summary>
    /// Drives car 1 to waypoint 2 at 3 units per second, then frees its lane and schedules the next
    /// game step.
    /// </summary>
    public IEnumerator f_carMisGoToOut() {
        StopCoroutine("f_checkFreeWay");
        CarMis1_use = true;
        while (Vector3.Distance(ob_carToMission.transform.position, ml_wayForCarMIiss[2].position) > 0.01f) {
            // If the player moves into this lane while the car is between waypoint 1 and
            // pos_center in x, the car goes back to waypoint 1 to wait. The test only matches when
            // waypoint 1's x is below pos_center's x.
            if (pos_Mission_car == pos_Blue_car
                && ob_carToMission.transform.position.x > ml_wayForCarMIiss[1].position.x
                && ob_carToMission.transform.position.x < pos_center.transform.position.x) {
                StartCoroutine("f_carMisGoToCenter");
                StopCoroutine("f_carMisGoToOut");
                yield return null;
            }
            // Signals on every frame while within 1 unit of waypoint 3.
            if (Vector3.Distance(ob_carToMission.transform.position, ml_wayForCarMIiss[3].transform.position) < 1) {
                ob_carToMission.GetComponentInChildren<Animator>().Play("signal");
            }
            ob_carToMission.transform.position = Vector3.MoveTowards(ob_carToMission.transform.position, ml_wayForCarMIiss[2].position, Time.deltaTime * 3);
            yield return null;
        }
        // Releases the lane first, so the spawn checks can place car 1 again.
        pos_Mission_car = me_positionPlayer.notUse;
        ob_carToMission.transform.position = pos_idle.transform.position;
        // Resets the counter to -1 so the next wait starts its count from there.
        c_MainScr.instance.chekWayMiss1 = -1;
        CarMis1_use = false;
        miss1 = false;

        if (c_MainScr.instance.GameFinish == false) {
            // Invoke by name on game_scr runs f_game there 1.5 seconds later. It is skipped once
            // the round has finished.
            game_scr.Invoke("f_game", 1.5f);
        }
        ob_carToMission = null;
    }

    /// <summary>
    /// Spawns car 2 at waypoint 2 of the path f_checkAwAy2 built. It does nothing while the smoke
    /// mission holds car 2 or no lane was chosen.
    /// </summary>
    public void f_carMission2() {
        if (miss4 == false) {
            if (pos_Mission_car2 != me_positionPlayer.notUse) {
                c_MainScr.instance.chekWayMiss2 = -1;
                c_MainScr.instance.smoked = false;
                c_MainScr.instance.missComplet2 = false;
                StopCoroutine("f_carMis2GoToOut");
                // Shares nomberCar with car 1, so the two cars take consecutive entries of the
                // same order.
                ob_carToMission2 = ml_missionOneCars[nomberCar];
                nomberCar++;
                if (nomberCar == 45) {
                    nomberCar = 0;
                }
                if (ob_carToMission != ob_carToMission2) {
                    // Car 2 enters from the far end of the path: waypoint 2, then 3 to wait, then
                    // 0 to leave.
                    ob_carToMission2.transform.position = ml_wayForCarMIiss2[2].position;
                    // The lane is the player's, so the car goes to waypoint 3 to wait. The counter
                    // moves from -1 to 0 before the first check.
                    if (pos_Blue_car == pos_Mission_car2) {
                        miss2 = true;
                        StartCoroutine("f_carMis2GoToB");
                        c_MainScr.instance.chekWayMiss2++;
                        aud_mis2.Play();
                    } else {
                        miss2 = true;
                        // A car that does not stop starts with the count at 3, outside the range
                        // where f_checkFreeWay2 plays its star sound.
                        c_MainScr.instance.chekWayMiss2 = 3;
                        StartCoroutine("f_carMis2GoToOut");
                    }
                } else {
                    f_carMission2();
                }
            }
        }
    }
    /// <summary>
    /// Drives car 2 to waypoint 3 at 2 units per second, then starts the 3-second checker.
    /// </summary>
    public IEnumerator f_carMis2GoToB() {
        while (Vector3.Distance(ob_carToMission2.transform.position, ml_wayForCarMIiss2[3].position) > 0.01f) {
            ob_carToMission2.transform.position = Vector3.MoveTowards(ob_carToMission2.transform.position, ml_wayForCarMIiss2[3].position, Time.deltaTime * 2);
            yield return null;
        }
        StartCoroutine("f_checkFreeWay2");
    }
    /// <summary>
    /// Drives car 2 toward waypoint 0 at 3 units per second. Along the way it may hand over to a
    /// lane change or back to waiting.
    /// </summary>
    public IEnumerator f_carMis2GoToOut() {
        StopCoroutine("f_checkFreeWay2");
        CarMis2_use = true;
        while (Vector3.Distance(ob_carToMission2.transform.position, ml_wayForCarMIiss2[0].position) > 0.01f) {
            // проверяем не меняла ли наша машина путь что бы нам не выйши за пределы поля по этому пути
            if (pos_Mission_car == pos_Mission_car2) {
                // Car 1 has taken car 2's lane, so car 2 switches lanes through f_goAWAYmiss3Car
                // and this routine is stopped by name.
                StartCoroutine("f_goAWAYmiss3Car");
                StopCoroutine("f_carMis2GoToOut");
            }
            // If the player enters car 2's lane while the car is between pos_center and waypoint 3
            // in x, the car goes back to wait. This needs waypoint 3's x above pos_center's x.
            if (pos_Mission_car2 == pos_Blue_car
                && ob_carToMission2.transform.position.x < ml_wayForCarMIiss2[3].position.x
                && ob_carToMission2.transform.position.x > pos_center.transform.position.x) {
                StartCoroutine("f_carMis2GoToB");
                StopCoroutine("f_carMis2GoToOut");
                yield return null;
            }
            // Signals on every frame while within 1 unit of waypoint 1.
            if (Vector3.Distance(ob_carToMission2.transform.position, ml_wayForCarMIiss2[1].transform.position) < 1) {
                ob_carToMission2.GetComponentInChildren<Animator>().Play("signal");
            }
            ob_carToMission2.transform.position = Vector3.MoveTowards(ob_carToMission2.transform.position, ml_wayForCarMIiss2[0].position, Time.deltaTime * 3);
            yield return null;
        }
        // Parks the car and releases its lane when it reaches waypoint 0.
        ob_carToMission2.transform.position = pos_idle.transform.position;
        pos_Mission_car2 = me_positionPlayer.notUse;
        // Clears all three busy flags, including any a lane change set, so the player's lane
        // changes are no longer turned back.
        b_street1Use = b_street2Use = b_street3Use = false;
        CarMis2_use = false;
        miss2 = false;
        if (c_MainScr.instance.GameFinish == false) {
            game_scr.Invoke("f_game", 1.5f);
        }
        ob_carToMission2 = null;
    }
    /// <summary>
    /// Re-checks every 3 seconds while the player blocks car 2. If the panel's b_bt_purple flag is
    /// set, car 2 changes lanes instead of counting.
    /// </summary>
    public IEnumerator f_checkFreeWay2() {
        yield return new WaitForSeconds(3);
        if (pos_Mission_car2 == pos_Blue_car) {
            if (panel_scr.b_bt_purple == true) {
                StartCoroutine("f_goAWAYmiss3Car");
            } else {
                // The count starts at 0, set by f_carMission2, so blocked checks give 1 and 2
                // (star sound) and then 3 and higher (no sound).
                c_MainScr.instance.chekWayMiss2++;
                if (c_MainScr.instance.chekWayMiss2 < 3
                    && c_MainScr.instance.chekWayMiss2 >= 0) {
                    aud_starDell.Play();
                }

                // чтобы сделать случайное озвучка отрывок 
                int z = 0;
                // The upper bound is excluded, so z is 0 or 1, picking one of two clips.
                z = UnityEngine.Random.Range(0, 2);
                if (z == 0) {
                    aud_mis2.clip = c_MainScr.instance.p_sound.ml_actionMadamGazel[9];
                    aud_mis2.Play();
                }
                if (z == 1) {
                    aud_mis2.clip = c_MainScr.instance.p_sound.ml_actionMadamGazel[2];
                    aud_mis2.Play();
                }
                StartCoroutine("f_checkFreeWay2");
            }
        } else {
            // Only a car that waited for the player gets here, so its exit completes the mission.
            c_MainScr.instance.missComplet2 = true;
            StartCoroutine("f_carMis2GoToOut");
        }
    }

    /// <summary>
    /// Moves car 2 into the top lane at 5 units per second and then leaves along that lane. While
    /// the center lane is busy, it retries every 2 seconds. f_goAWAYmiss3Car has already set
    /// pos_Mission_car2 to the new lane and freed the old lane's flag.
    /// </summary>
    public IEnumerator f_misCar2toTOp() {
        if (b_street2Use == false) {
            while (Vector3.Distance(ob_carToMission2.transform.position, ml_topRoadPoints[3].position) > 0.01f) {
                b_street1Use = true;
                ob_carToMission2.transform.position = Vector3.MoveTowards(ob_carToMission2.transform.position, ml_topRoadPoints[3].position, Time.deltaTime * 5);
                yield return null;
            }
            // The list is not cleared, so the top lane's points go in at indices 0 to 3 and the
            // old lane's points move to 4 to 7. Only 0 to 3 are read.
            ml_wayForCarMIiss2.Insert(0, ml_topRoadPoints[0]);
            ml_wayForCarMIiss2.Insert(1, ml_topRoadPoints[1]);
            ml_wayForCarMIiss2.Insert(2, ml_topRoadPoints[2]);
            ml_wayForCarMIiss2.Insert(3, ml_topRoadPoints[3]);
            b_carChengeStreet = false;
            c_MainScr.instance.missComplet2 = true;
            StartCoroutine("f_carMis2GoToOut");
            StopCoroutine("f_goAWAYmiss3Car");
            StopCoroutine("f_misCar2toTOp");
        } else {
            // While center is flagged busy, this waits 2 seconds and restarts itself by name.
            yield return new WaitForSeconds(2f);
            StartCoroutine("f_misCar2toTOp");
        }

    }
    /// <summary>
    /// Moves car 2 into the center lane at 5 units per second and then leaves along it. Unlike the
    /// top and down moves, it does not wait for a busy flag.
    /// </summary>
    public IEnumerator f_misCar2toCenter() {
        while (Vector3.Distance(ob_carToMission2.transform.position, ml_centerRoadPoints[3].position) > 0.01f) {
            // Holds the center flag while moving, so the player's f_goToCenter turns back near
            // this lane.
            b_street2Use = true;
            ob_carToMission2.transform.position = Vector3.MoveTowards(ob_carToMission2.transform.position, ml_centerRoadPoints[3].position, Time.deltaTime * 5);
            yield return null;
        }
        // Inserts at the front without clearing, as in the top move, so indices 0 to 3 become the
        // center lane.
        ml_wayForCarMIiss2.Insert(0, ml_centerRoadPoints[0]);
        ml_wayForCarMIiss2.Insert(1, ml_centerRoadPoints[1]);
        ml_wayForCarMIiss2.Insert(2, ml_centerRoadPoints[2]);
        ml_wayForCarMIiss2.Insert(3, ml_centerRoadPoints[3]);
        b_carChengeStreet = false;
        c_MainScr.instance.missComplet2 = true;
        StartCoroutine("f_carMis2GoToOut");
        StopCoroutine("f_goAWAYmiss3Car");
        StopCoroutine("f_misCar2toCenter");
    }
    /// <summary>
    /// Moves car 2 into the down lane at 5 units per second, waiting in 2-second steps while the
    /// center flag is set.
    /// </summary>
    public IEnumerator f_misCar2toDown() {
        if (b_street2Use == false) {
            while (Vector3.Distance(ob_carToMission2.transform.position, ml_downRoadPoints[3].position) > 0.01f) {
                b_street3Use = true;
                ob_carToMission2.transform.position = Vector3.MoveTowards(ob_carToMission2.transform.position, ml_downRoadPoints[3].position, Time.deltaTime * 5);
                yield return null;
            }
            ml_wayForCarMIiss2.Insert(0, ml_downRoadPoints[0]);
            ml_wayForCarMIiss2.Insert(1, ml_downRoadPoints[1]);
            ml_wayForCarMIiss2.Insert(2, ml_downRoadPoints[2]);
            ml_wayForCarMIiss2.Insert(3, ml_downRoadPoints[3]);
            c_MainScr.instance.missComplet2 = true;
            b_carChengeStreet = false;
            StartCoroutine("f_carMis2GoToOut");
            StopCoroutine("f_goAWAYmiss3Car");
            StopCoroutine("f_misCar2toDown");
        } else {
            yield return new WaitForSeconds(2f);
            StartCoroutine("f_misCar2toDown");
        }
    }
    /// <summary>
    /// Picks the first lane that is free and is neither the player's lane nor car 1's, in the order
    /// top, center, down. It frees the flag of car 2's current lane and claims the new one. When no
    /// lane qualifies it does nothing, and car 2 is left without a running routine.
    /// </summary>
    public IEnumerator f_goAWAYmiss3Car() {
        // Stops the 3-second checker so it cannot restart waiting while car 2 changes lanes.
        StopCoroutine("f_checkFreeWay2");
        // Top is chosen only if it is unflagged and neither the player nor car 1 is in it. For
        // example, with the player in top and car 1 in down, the center branch is tried next.
        if (b_street1Use == false && pos_Blue_car != me_positionPlayer.top && pos_Mission_car != me_positionPlayer.top) {
            b_carChengeStreet = true;
            if (pos_Mission_car2 == me_positionPlayer.top)
                b_street1Use = false;
            if (pos_Mission_car2 == me_positionPlayer.center)
                b_street2Use = false;
            if (pos_Mission_car2 == me_positionPlayer.down)
                b_street3Use = false;
            pos_Mission_car2 = me_positionPlayer.top;
            StartCoroutine("f_misCar2toTOp");
            StopCoroutine("f_goAWAYmiss3Car");
            yield return null;
        } else if (b_street2Use == false && pos_Blue_car != me_positionPlayer.center && pos_Mission_car != me_positionPlayer.center) {
            b_carChengeStreet = true;
            if (pos_Mission_car2 == me_positionPlayer.top)
                b_street1Use = false;
            if (pos_Mission_car2 == me_positionPlayer.center)
                b_street2Use = false;
            if (pos_Mission_car2 == me_positionPlayer.down)
                b_street3Use = false;
            pos_Mission_car2 = me_positionPlayer.center;
            StartCoroutine("f_misCar2toCenter");
            StopCoroutine("f_goAWAYmiss3Car");
            yield return null;
        } else if (b_street3Use == false && pos_Blue_car != me_positionPlayer.down && pos_Mission_car != me_positionPlayer.down) {
            b_carChengeStreet = true;
            if (pos_Mission_car2 == me_positionPlayer.top)
                b_street1Use = false;
            if (pos_Mission_car2 == me_positionPlayer.center)
                b_street2Use = false;
            if (pos_Mission_car2 == me_positionPlayer.down)
                b_street3Use = false;
            pos_Mission_car2 = me_positionPlayer.down;
            StartCoroutine("f_misCar2toDown");
            StopCoroutine("f_goAWAYmiss3Car");
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// Starts the rain mission. It clears missComplet3, shows and animates the rain object, and
    /// checks the roof after 3 seconds.
    /// </summary>
    public void f_rainOn() {
        aud_rain1.clip = c_MainScr.instance.p_sound.ml_actionMadamGazel[3];
        aud_rain1.Play();
        c_MainScr.instance.missComplet3 = false;
        miss3 = true;
        ob_rain.SetActive(true);
        ob_rain.GetComponent<Animator>().Play("rain");
        aud_rain.Play();
        // The first roof check runs 3 seconds after the rain starts.
        Invoke("f_checkArain", 3);
    }
    /// <summary>
    /// Polls the panel's roof flag every 3 seconds. Once the roof is open, rain stops 5 seconds
    /// later and polling ends.
    /// </summary>
    public void f_checkArain() {
        if (panel_scr.roofOpen == true) {
            Invoke("f_rainOff", 5);
        } else {
            // Each closed-roof check adds one. For example, a roof that stays closed for 9 seconds
            // adds 3.
            c_MainScr.instance.chekWayMiss3++;
            Invoke("f_checkArain", 3);
        }
    }
    /// <summary>
    /// Update also calls this on every frame once GameFinish is set, so after the round it only
    /// stops the rain and leaves the rain result as it was.
    /// </summary>
    public void f_rainOff() {
        // Calling this when the rain is already off still replays "stop" and stops the audio
        // again, because Update calls it on every frame after the round.
        ob_rain.GetComponent<Animator>().Play("stop");
        aud_rain.Stop();
        ob_rain.SetActive(false);
        // Only during play is the rain result set to complete, its counter reset to 0, and the
        // next game step scheduled.
        if (c_MainScr.instance.GameFinish == false) {
            c_MainScr.instance.missComplet3 = true;
            c_MainScr.instance.chekWayMiss3 = 0;
            game_scr.Invoke("f_game", 1.5f);
        }
        miss3 = false;
    }
    /// <summary>
    /// Builds the order of mission cars by inserting 50 random picks at the front. Each new pick is
    /// redrawn up to twice if it matches one of the two cars just before it.
    /// </summary>
    public void f_missinCarMix() {
        int z;
        int a = 0;
        ml_missionOneCars.Clear();
        while (a < 50) {
            a++;
            // z ranges from 0 to 12, so only the first 13 pool entries are ever used.
            z = UnityEngine.Random.Range(0, 13);
            ml_missionOneCars.Insert(0, ml_missionCars[z]);
            // From the third insert on, the list holds at least three entries, so indices 1 and 2
            // exist.
            if (a > 2) {
                if (ml_missionOneCars[0] == ml_missionOneCars[1]
                    || ml_missionOneCars[0] == ml_missionOneCars[2]) {
                    ml_missionOneCars.RemoveAt(0);
                    // A second match gets one last redraw that is not checked, so a repeat within
                    // three entries can remain.
                    ml_missionOneCars.Insert(0, ml_missionCars[UnityEngine.Random.Range(0, 13)]);
                    if (ml_missionOneCars[0] == ml_missionOneCars[1]
                    || ml_missionOneCars[0] == ml_missionOneCars[2]) {
                        ml_missionOneCars.RemoveAt(0);
                        ml_missionOneCars.Insert(0, ml_missionCars[UnityEngine.Random.Range(0, 13)]);
                    }
                }
            }
        }
        a = 0;

    }



    /// <summary>
    /// Spawns car 2 for the smoke mission. It is skipped while the normal car 2 mission runs, so
    /// the two missions never share the car.
    /// </summary>
    public void f_carMissionWSmoke() {
        if (miss2 == false) {
            // The count starts at -1. f_checkFreeWayWsmoke plays its star sound while it is
            // between 0 and 2 before the increment.
            c_MainScr.instance.chekWayMiss4 = -1;
            miss4 = true;
            c_MainScr.instance.missComplet4 = false;
            // Stops any earlier smoke exit, so only one routine moves car 2 out.
            StopCoroutine("f_carMis2WSmoKeGoOuT");
            c_MainScr.instance.smoked = true;
            ob_carToMission2 = ml_missionOneCars[nomberCar];
            nomberCar++;
            if (nomberCar == 45) {
                nomberCar = 0;
            }
            if (ob_carToMission != ob_carToMission2) {
                // The car enters at waypoint 2 and always drives to waypoint 3 to wait, whatever
                // the player's lane.
                ob_carToMission2.transform.position = ml_wayForCarMIiss2[2].position;
                StartCoroutine("f_carMisWhithSmokeGTB");
                aud_mis4.Play();
            } else {
                f_carMissionWSmoke();
            }

        }
    }
    /// <summary>
    /// Drives car 2 to waypoint 3 at 2 units per second and starts the 2-second checker. It does
    /// nothing while the static endGame flag on c_MainScr is set.
    /// </summary>
    public IEnumerator f_carMisWhithSmokeGTB() {
        if (c_MainScr.endGame == false) {

            while (Vector3.Distance(ob_carToMission2.transform.position, ml_wayForCarMIiss2[3].position) > 0.01f) {
                ob_carToMission2.transform.position = Vector3.MoveTowards(ob_carToMission2.transform.position, ml_wayForCarMIiss2[3].position, Time.deltaTime * 2);
                yield return null;
            }
            StartCoroutine("f_checkFreeWayWsmoke");
        }
    }
    /// <summary>
    /// Drives car 2 toward waypoint 0 at 3 units per second, then parks it and releases the smoke
    /// mission state.
    /// </summary>
    public IEnumerator f_carMis2WSmoKeGoOuT() {
        CarMis2_use = true;
        StopCoroutine("f_checkFreeWayWsmoke");
        while (Vector3.Distance(ob_carToMission2.transform.position, ml_wayForCarMIiss2[0].position) > 0.01f) {

            // Signals while within 1 unit of pos_center, not of a waypoint.
            if (Vector3.Distance(ob_carToMission2.transform.position, pos_center.transform.position) < 1f) {
                ob_carToMission2.GetComponentInChildren<Animator>().Play("signal");
            }
            ob_carToMission2.transform.position = Vector3.MoveTowards(ob_carToMission2.transform.position, ml_wayForCarMIiss2[0].position, Time.deltaTime * 3);
            yield return null;
        }
        // Parks the car and frees lane and mission flags, so f_checkAwAy2 and f_checkAwAy4 can run
        // again.
        ob_carToMission2.transform.position = pos_idle.transform.position;
        miss4 = false;
        pos_Mission_car2 = me_positionPlayer.notUse;
        c_MainScr.instance.smoked = false;
        if (c_MainScr.instance.GameFinish == false) {
            game_scr.Invoke("f_game", 1.5f);
        }
        CarMis2_use = false;
        ob_carToMission2 = null;
    }
    /// <summary>
    /// Checks every 2 seconds. When the player is out of the lane, the car leaves, and the mission
    /// counts as complete only if the panel's window is open at that moment.
    /// </summary>
    public IEnumerator f_checkFreeWayWsmoke() {
        yield return new WaitForSeconds(2);
        // Sets the count to 4 when the car leaves, which is above every range this checker tests.
        if (pos_Mission_car2 != pos_Blue_car) {
            StartCoroutine("f_carMis2WSmoKeGoOuT");
            c_MainScr.instance.chekWayMiss4 = 4;
            if (panel_scr.windowOpen == true) {
                c_MainScr.instance.missComplet4 = true;
            }
        } else {
            // With the window closed, the sound test comes before the increment. From -1, the
            // checks go -1 to 0 (no sound), then 0, 1 and 2 (sound), then 3 and higher (no sound).
            if (panel_scr.windowOpen == false) {
                if (c_MainScr.instance.chekWayMiss4 < 3
                   && c_MainScr.instance.chekWayMiss4 >= 0) {
                    aud_starDell.Play();
                }
                c_MainScr.instance.chekWayMiss4++;
            } else {
                // With the window open while the player still blocks the car, the mission
                // completes while fewer than 3 closed checks have been counted.
                if (c_MainScr.instance.chekWayMiss4 < 3) {
                    c_MainScr.instance.missComplet4 = true;
                }
            }
            // Keeps re-checking every 2 seconds until the player leaves the lane.
            StartCoroutine("f_checkFreeWayWsmoke");
        }
    }

}
