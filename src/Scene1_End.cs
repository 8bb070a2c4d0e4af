/*
 * Plays the closing shot of scene 1: the family sits in the taxi, which drives to its end point
 * while this object tracks a look-at point. Then the CameraController takes over and a photo
 * transition leads to Scene2. Update moves the car every frame and Process polls its position to
 * know when the drive is over, so both must use the same waypoint.
 */
using UnityEngine;
using System.Collections;

public class Scene1_End : MonoBehaviour
{
    public Transform car;
    Transform LookAtPoint; // на неё направляем камеру
    public Transform WayPointTaxi1;  // конечная точка такси
    PlayerController pepaController;
    PlayerController georgeController;
    PlayerController mamaController;
    PlayerController papaController;
    bool needLook; // если нужно смотреть на LookAtPoint

    void Awake()
    {
        pepaController = GameObject.Find ("Pepa").GetComponent<PlayerController>();
        georgeController = GameObject.Find ("George").GetComponent<PlayerController>();
        mamaController = GameObject.Find ("Hippo_mama").GetComponent<PlayerController>();
        papaController = GameObject.Find ("Hippo_papa").GetComponent<PlayerController>();
        LookAtPoint = GameObject.Find ("LookAtPoint").transform;
        // Any inspector value for the end point is replaced by the scene object of that name.
        WayPointTaxi1 = GameObject.Find ("WayPointTaxi1").transform;

        pepaController.animPlayer.SetBool("sitIdle", true);
        georgeController.animPlayer.SetBool("sitIdle", true);
        mamaController.animPlayer.SetBool("sitIdle", true);
        papaController.animPlayer.SetBool("sitIdle", true);

        if (!StaticParams.isSound)
            GameObject.Find ("blue car").GetComponent<AudioSource>().enabled = false;
    }

    void Start()
    {
        StartCoroutine (Process ());
        // Pepa's photo animation starts 5 seconds in and George's 7 seconds in, independently of
        // Process.
        StartCoroutine (AnimEffect(pepaController, 5f, "photo"));
        StartCoroutine (AnimEffect(georgeController, 7f, "photo"));
    }

    void Update()
    {
        // Moves at 4 units per second in x and y only. MoveTowards lands exactly on the target,
        // which lets Process test for a distance of exactly zero.
        car.position = Vector2.MoveTowards(car.position, new Vector2(WayPointTaxi1.position.x,
            WayPointTaxi1.position.y), Time.deltaTime * 4f);
    }

    void LateUpdate()
    {
        // Running in LateUpdate reads the look-at point after this frame's Update calls have moved
        // things. z is kept so the object's depth does not change.
        if (needLook)
        {
            transform.position = new Vector3(LookAtPoint.transform.position.x, LookAtPoint.transform.position.y,
                transform.position.z);
        }
    }

    IEnumerator Process()
    {
        needLook = true;

        StartCoroutine(StaticParams.AutoFade());
        yield return new WaitForSeconds(1.2f);
        SoundEffectsController.Play_By_Name_Delayed("hp-2", true);

        while (Vector2.Distance(car.position, WayPointTaxi1.position) != 0)
        {
            yield return new WaitForEndOfFrame();
        }

        GameObject.Find ("blue car").GetComponent<Animator>().enabled = false;
        needLook = false;
        CameraController.instance.AllowMove(true);
        CameraController.instance.SetTarget("car2");
        CameraController.instance.SetScale(5f);
        CameraController.instance.SetSpeedScale(2f);
        CameraController.instance.SetSpeedMove(2f);

        // Waits until the CameraController reports it is moving, then allows 2 more seconds before
        // the photo transition.
        yield return new WaitUntil(()=> CameraController.instance.IsCameraInMoveNow());
        yield return new WaitForSeconds(2f);

        StartCoroutine(StaticParams.Photo("Scene1", "Scene2"));
    }



    IEnumerator AnimEffect(PlayerController _pc, float _time, string _anim)
    {
        yield return new WaitForSeconds(_time);
        _pc.animPlayer.Play(_anim);
    }


}
