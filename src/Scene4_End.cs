/*
 * Plays a cut-scene in which the four family members run along set paths and Pepa speaks. They
 * then walk into the lift one after another, it closes, and the view fades to Scene3Lift. Start
 * assigns sorting layers to the characters and furniture before Process begins. Process then waits
 * on walk and talk checks in turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scene4_End : MonoBehaviour
{
    private PlayerController pepaController;
    private PlayerController georgeController;
    private PlayerController mamaController;
    private PlayerController papaController;

    Animator lift;

    private void Awake()
    {
        pepaController = GameObject.Find("Pepa").GetComponent<PlayerController>();
        georgeController = GameObject.Find("George").GetComponent<PlayerController>();
        mamaController = GameObject.Find("Hippo_mama").GetComponent<PlayerController>();
        papaController = GameObject.Find("Hippo_papa").GetComponent<PlayerController>();
        lift = GameObject.Find("Lift").GetComponent<Animator>();
    }

    void Start() {
        StaticParams.SetLayer("Cat_mama", "back1");
        StaticParams.SetLayer("Hippo_mama", "up1");
        StaticParams.SetLayer("Hippo_papa", "up2");
        StaticParams.SetLayer("Divan", "up3");
        StaticParams.SetLayer("Kreslo", "up3");
        StaticParams.SetLayer("Pepa", "up4");
        StaticParams.SetLayer("George", "up5");
        StaticParams.SetLayer("Stol", "up5");

        StartCoroutine(Process());
    }

    IEnumerator Process()
    {
        georgeController.WalkStop(WalkDirection.left);

        pepaController.animPlayer.Play("idle_sit");
        georgeController.animPlayer.Play("idle_sit");

        StartCoroutine(StaticParams.AutoFade());
        yield return new WaitForSeconds(1.2f);


        pepaController.WalkSetWalkAnimType(WalkAnimType.SpecRun);
        georgeController.WalkSetWalkAnimType(WalkAnimType.SpecRun);
        // Turns on this object's Animator only after the fade-in wait.
        GetComponent<Animator>().enabled = true;

        mamaController.Walk("WayMama");
        papaController.Walk("WayPapa");
        georgeController.Walk("WayGeorge");
        pepaController.Walk("WayPepa");

        // GroupWalkCheck is true while any one of the four still reports walking, so this loop
        // ends only when all of them have stopped.
        while (GroupWalkCheck())
        {
            yield return new WaitForEndOfFrame();
        }

        mamaController.WalkStop(WalkDirection.inverse);
        pepaController.WalkStop(WalkDirection.inverse);

        while (pepaController.TalkDelayed("hp-22", true))
        {
            yield return new WaitForEndOfFrame();
        }

        lift.Play("Open");

        // Starts are staggered by 0.5, 0.5 and 0.3 seconds so they enter one after another; papa
        // uses a 0.55 factor, the others 0.75.
        mamaController.Walk("WayMama1", 0.75f);
        yield return new WaitForSeconds(0.5f);
        papaController.Walk("WayPapa1", 0.55f);
        yield return new WaitForSeconds(0.5f);
        pepaController.Walk("WayPepa1", 0.75f);
        yield return new WaitForSeconds(0.3f);
        georgeController.Walk("WayGeorge1", 0.75f);


        // Only Pepa's walk is awaited here, so the others may still be moving when the lift starts
        // to close.
        while (pepaController.WalkCheck())
        {
            yield return new WaitForEndOfFrame();
        }

        // Lift and Wall move to layer up5 with order 100 before the close animation plays.
        StaticParams.SetLayer("Lift", "up5");
        StaticParams.SetOrderInLayer("Lift", 100);

        StaticParams.SetLayer("Wall", "up5");
        StaticParams.SetOrderInLayer("Wall", 100);

        lift.Play("Close");

        yield return new WaitForSeconds(0.7f);

        StartCoroutine(StaticParams.AutoFade("Scene3Lift", true));
    }

    bool GroupWalkCheck()
    {
        if (mamaController.WalkCheck() || papaController.WalkCheck() 
            || pepaController.WalkCheck() || georgeController.WalkCheck())
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
