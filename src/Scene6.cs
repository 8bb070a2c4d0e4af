/*
 * Plays a short closing scene. The four family members walk along named paths, and the scene waits
 * until none is still walking. Pepa and George then turn, Pepa speaks, and everyone celebrates
 * with fireworks before a fade to Scene7. Process holds this order, and GroupWalkCheck is its only
 * wait condition during the walk.
 */
using System.Collections;
using UnityEngine;

public class Scene6 : MonoBehaviour
{
    PlayerController pepaController;
    PlayerController georgeController;
    PlayerController mamaController;
    PlayerController papaController;

    public float dist = 15.0f;


    void Awake()
    {
        // initialize most needed references
        pepaController = GameObject.Find("Pepa").GetComponent<PlayerController>();
        georgeController = GameObject.Find("George").GetComponent<PlayerController>();
        mamaController = GameObject.Find("Hippo_mama").GetComponent<PlayerController>();
        papaController = GameObject.Find("Hippo_papa").GetComponent<PlayerController>();
    }

    void Start()
    {
        InitLayers();

        StartCoroutine(Process());
    }

    void Update()
    {
    }
    void InitLayers()
    {
        // Each character gets its own sorting layer, and George also gets order 20 within his.
        StaticParams.SetLayer("Hippo_mama", "up2");
        StaticParams.SetLayer("Hippo_papa", "up1");
        StaticParams.SetLayer("Pepa", "up4");
        StaticParams.SetLayer("George", "up5");
        StaticParams.SetOrderInLayer("George", 20);
    }

    IEnumerator Process()
    {

        StartCoroutine(StaticParams.AutoFade());
        yield return new WaitForSeconds(1.2f);

        //game part
        pepaController.WalkSetWalkAnimType(WalkAnimType.SpecRun);
        georgeController.WalkSetWalkAnimType(WalkAnimType.SpecRun);

        // group walk
        papaController.Walk("Way_PApa");
        georgeController.Walk("Way_George");
        mamaController.Walk("Way_Mama");
        pepaController.Walk("Way_Pepa");

        // Polls each frame until all four have stopped, so the slowest walker sets the pace.
        while (GroupWalkCheck())
        {
            yield return new WaitForEndOfFrame();
        }

        //group stop 
        pepaController.WalkStop(WalkDirection.inverse);
        georgeController.WalkStop(WalkDirection.inverse);

        while (pepaController.TalkDelayed("hp-35", true))
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.5f);

        //ala salut :)
        StartCoroutine(JoyEffect(papaController));
        StartCoroutine(JoyEffect(pepaController));
        StartCoroutine(JoyEffect(mamaController));
        StartCoroutine(JoyEffect(georgeController));
        StaticParams.PushEffectFireworks();

        yield return new WaitForSeconds(2.5f);

        StartCoroutine(StaticParams.AutoFade("Scene7", true));
    }

    /// <summary>
    /// Each character waits a random 0.01 to 0.5 s, so the joy animations do not all begin on the
    /// same frame.
    /// </summary>
    IEnumerator JoyEffect(PlayerController _pc)
    {
        yield return new WaitForSeconds(Random.RandomRange(0.01f, 0.5f));
        _pc.animPlayer.SetBool("joy", true);
    }

    /// <summary>
    /// True while at least one of the four still reports walking.
    /// </summary>
    bool GroupWalkCheck()
    {
        if (mamaController.WalkCheck() || papaController.WalkCheck() || pepaController.WalkCheck() || georgeController.WalkCheck())
        {
            return true;
        }
        return false;
    }
}
