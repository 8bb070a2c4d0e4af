/*
 * Plays the close of scene 2: the family, holding bags, waits while the taxi drives off, then
 * walks to its marks, and a photo transition leads to Scene3. Process drives the whole sequence
 * and starts CarAway alongside it. Each step that waits on dialogue or walking polls TalkDelayed
 * or the controllers' WalkCheck once per frame.
 */
using UnityEngine;
using System.Collections;

public class Scene2_End : MonoBehaviour
{

    PlayerController pepaController;
    PlayerController georgeController;
    PlayerController mamaController;
    PlayerController papaController;
    Transform car, Way_Car;
    Animator animCar;
 
    void Awake()
    {
        pepaController = GameObject.Find("Pepa").GetComponent<PlayerController>();
        georgeController = GameObject.Find("George").GetComponent<PlayerController>();
        mamaController = GameObject.Find("Hippo_mama").GetComponent<PlayerController>();
        papaController = GameObject.Find("Hippo_papa").GetComponent<PlayerController>();
        car = GameObject.Find("car2").transform;
        Way_Car = GameObject.Find("Way_Car").transform;
        animCar = GameObject.Find("blue car").GetComponent<Animator>();
    }

    void Start()
    {
        InitLayers();
        StartCoroutine(Process());
    }

    void InitLayers()
    {
        // Each character gets its own depth slot, from Hippo_mama at the back to Pepa in front,
        // and the car is set to order 100.
        StaticParams.SetOrderInLayer("Hippo_mama", CHARACTER_DEPTH.BACK);
        StaticParams.SetOrderInLayer("Hippo_papa", CHARACTER_DEPTH.SECOND);
        StaticParams.SetOrderInLayer("George", CHARACTER_DEPTH.THIRD);
        StaticParams.SetOrderInLayer("Pepa", CHARACTER_DEPTH.fOURTH);
        StaticParams.SetOrderInLayer("blue car", 100);
    }


    void Update()
    {
    }

 
    IEnumerator Process()
    {

        animCar.enabled = false;
        StartCoroutine(StaticParams.AutoFade());
        yield return new WaitForSeconds(1.2f);

        pepaController.animPlayer.Play("bag_idle_pEpa");
        georgeController.animPlayer.Play("bag_idle_george");
        mamaController.animPlayer.Play("bag_idle_mama");
        papaController.animPlayer.Play("bag_idle_papa");

        StartCoroutine(CarAway());
        // The loop repeats each frame for as long as TalkDelayed returns true, so the next step
        // waits on the line hp-7.
        while (pepaController.TalkDelayed("hp-7", true))
        {
            yield return new WaitForEndOfFrame();
        }
      
        yield return new WaitForSeconds(0.2f);
        // Walk styles switch to BagWalk in a staggered order with short gaps, but all four Walk
        // calls below start together after the last switch.
        mamaController.WalkSetWalkAnimType(WalkAnimType.BagWalk);
        yield return new WaitForSeconds(0.7f);
        papaController.WalkSetWalkAnimType(WalkAnimType.BagWalk);
        yield return new WaitForSeconds(0.5f);
        georgeController.WalkSetWalkAnimType(WalkAnimType.BagWalk);
        yield return new WaitForSeconds(0.8f);
        pepaController.WalkSetWalkAnimType(WalkAnimType.BagWalk);

        papaController.Walk("Way_PApa");
        georgeController.Walk("Way_George");
        mamaController.Walk("Way_Mama");
        pepaController.Walk("Way_Pepa");

        // CarAway switched the car's Animator on one second after it started, and it is switched
        // off again here.
        animCar.enabled = false;
    
        // GroupWalkCheck is true while any of the four is still walking, so this waits for the
        // last one to arrive.
        while (GroupWalkCheck())
        {
            yield return new WaitForEndOfFrame();
        }
        mamaController.WalkStop(WalkDirection.inverse);

        while (pepaController.TalkDelayed("hp-8", true))
        {
            yield return new WaitForEndOfFrame();
        }
        StartCoroutine(StaticParams.Photo("Scene2", "Scene3"));
    }


    IEnumerator CarAway()
    {
        yield return new WaitForSeconds(1f);
        animCar.enabled = true;
        // Moves at 5 units per second. MoveTowards ends exactly on the target, so the
        // zero-distance test does end the loop.
        while (Vector2.Distance(car.position, Way_Car.position) != 0)
        {
            car.position = Vector2.MoveTowards(car.position, Way_Car.position, Time.deltaTime * 5f);
            yield return new WaitForEndOfFrame();
        }
    }


    bool GroupWalkCheck()
    {
        if (mamaController.WalkCheck() || papaController.WalkCheck() || pepaController.WalkCheck() || georgeController.WalkCheck())
            return true;
        else
            return false;
    }
}
