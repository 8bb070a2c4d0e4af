/*
 * Plays scene 3: the family walks in, the children run along several paths and sit, Pepa speaks
 * while the camera zooms in, and the scene fades to Scene4. Start first sets sorting layers so the
 * characters draw in the intended order against Divan, Kreslo and Stol. Process then sequences the
 * walks, the sitting, the close-up and the fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene3 : MonoBehaviour {

    PlayerController pepaController;
    PlayerController georgeController;
    PlayerController mamaController;
    PlayerController papaController;
 

	void Awake () 
    {
        pepaController = GameObject.Find("Pepa").GetComponent<PlayerController>();
        georgeController = GameObject.Find("George").GetComponent<PlayerController>();
        mamaController = GameObject.Find("Hippo_mama").GetComponent<PlayerController>();
        papaController = GameObject.Find("Hippo_papa").GetComponent<PlayerController>();
	}

    void Start()
    {
        StaticParams.SetLayer("Cat_mama", "back1");

        // позиции, в которых персы идут мимо дивана:
        StaticParams.SetLayer("Hippo_mama", "up1");
        StaticParams.SetLayer("Hippo_papa", "up2");

        // ставим диван и кресло на позицию УП3
        StaticParams.SetLayer("Divan", "up3");
        StaticParams.SetLayer("Kreslo", "up3");

        StaticParams.SetLayer("Pepa", "up4");

        StaticParams.SetLayer("George", "up5");
        StaticParams.SetLayer("Stol", "up5");
        // Stol shares layer up5 with George, so within that layer its order of 25 is what
        // separates the two.
        StaticParams.SetOrderInLayer("Stol", 25);


        StartCoroutine(Process());
    }


    IEnumerator Process()
    {
        StartCoroutine(StaticParams.AutoFade());
        yield return new WaitForSeconds(1.2f);

        pepaController.WalkSetWalkAnimType(WalkAnimType.SpecRun);
        georgeController.WalkSetWalkAnimType(WalkAnimType.SpecRun);
        

        mamaController.Walk("WayMama");
        papaController.Walk("WayPapa");

        georgeController.Walk("WayGeorge");
        pepaController.Walk("WayPepa");

        // Four extra path names are added after each child's first Walk call.
        pepaController.WalkAddQueue("WayPepa (1)");
        pepaController.WalkAddQueue("WayPepa (2)");
        pepaController.WalkAddQueue("WayPepa (3)");
        pepaController.WalkAddQueue("WayPepa (4)");

        georgeController.WalkAddQueue("WayGeorge (1)");
        georgeController.WalkAddQueue("WayGeorge (2)");
        georgeController.WalkAddQueue("WayGeorge (3)");
        georgeController.WalkAddQueue("WayGeorge (4)");

        // George and then Papa are each waited on and turned to face the other way. Sit for both
        // children is called only after Papa has stopped, and Pepa is waited on afterwards.
        while (georgeController.WalkCheck())
        {
            yield return new WaitForEndOfFrame();
        }

        georgeController.WalkStop(WalkDirection.inverse);

        while (papaController.WalkCheck())
        {
            yield return new WaitForEndOfFrame();
        }
        papaController.WalkStop(WalkDirection.inverse);


        georgeController.Sit();
        pepaController.Sit();

        while (pepaController.WalkCheck())
        {
            yield return new WaitForEndOfFrame();
        }

        // The camera closes in for Pepa's line hp-9, then returns to the centre at scale 5, and
        // the fade starts a second later.
        CameraController.instance.AllowMove(true);
        CameraController.instance.SetTarget(1.35f, -1.23f);
        CameraController.instance.SetScale(3.3f);
        CameraController.instance.SetSpeedMove(2f);
        CameraController.instance.SetSpeedScale(2f);
        while (pepaController.TalkDelayed("hp-9", true))
        {
            yield return new WaitForEndOfFrame();
        }

        CameraController.instance.SetTarget(0f, 0f);
        CameraController.instance.SetScale(5);
       CameraController.instance.SetSpeedMove(2f);
        CameraController.instance.SetSpeedScale(2f);
        yield return new WaitForSeconds(1f);

        StartCoroutine(StaticParams.AutoFade("Scene4", true));
   



    }
}
