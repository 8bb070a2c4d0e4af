/*
 * Plays a short closing scene. Four characters are found by name, given sorting depths and loaded.
 * Pepa runs to a named point while the others walk. When Pepa arrives, everyone stops and Pepa
 * speaks a line. Then all cheer under fireworks and the scene fades to Scene10.
 */
using UnityEngine;
using System.Collections;

public class Scene9 : MonoBehaviour {

    PlayerController pepaController;
    PlayerController georgeController;
    PlayerController mamaController;
    PlayerController papaController;

    private void Awake() {
        pepaController = GameObject.Find("Pepa").GetComponent<PlayerController>();
        georgeController = GameObject.Find("George").GetComponent<PlayerController>();
        mamaController = GameObject.Find("Hippo_mama").GetComponent<PlayerController>();
        papaController = GameObject.Find("Hippo_papa").GetComponent<PlayerController>();
    }

    void Start() {
        InitLayers();
        papaController.GetComponent<EntityPlayer>().LoadPlayerEntity(true, true, true, true);
        pepaController.GetComponent<EntityPlayer>().LoadPlayerEntity(true, true, true, true);
        mamaController.GetComponent<EntityPlayer>().LoadPlayerEntity(true, true, true, true);
        georgeController.GetComponent<EntityPlayer>().LoadPlayerEntity(true, true, true, true);
        StartCoroutine(Process());
    }

    private void InitLayers(){
        StaticParams.SetOrderInLayer("Hippo_papa", CHARACTER_DEPTH.SECOND);
        StaticParams.SetOrderInLayer("Hippo_mama", CHARACTER_DEPTH.BACK);
        StaticParams.SetOrderInLayer("Pepa", CHARACTER_DEPTH.SECOND);
        StaticParams.SetOrderInLayer("George", CHARACTER_DEPTH.BACK);
    }

    /// <summary>
    /// Steps run strictly in order: Pepa's arrival alone gates the stop, so the others are stopped
    /// wherever they have reached by then.
    /// </summary>
    IEnumerator Process(){
        yield return new WaitForSeconds(1.2f);
        pepaController.WalkSetWalkAnimType(WalkAnimType.SpecRun);
        georgeController.WalkSetWalkAnimType(WalkAnimType.SpecRun);

        pepaController.Walk("PepaWalkPoint");
        mamaController.Walk(99f);
        georgeController.Walk(99f);
        papaController.Walk(99f);
        while (pepaController.WalkCheck()) {
            yield return new WaitForEndOfFrame();
        }

       // Pepa and George stop with the inverse direction, while the parents use the default.
       pepaController.WalkStop(WalkDirection.inverse);
       georgeController.WalkStop(WalkDirection.inverse);
       mamaController.WalkStop();
       papaController.WalkStop();

        // Polls every frame until TalkDelayed stops returning true, so the celebration waits for
        // Pepa's line to end.
        while ( pepaController.TalkDelayed("hp-65") ){
            yield return new WaitForEndOfFrame();
        }

        // Each joy start is delayed by its own random 0.01–0.5 s, so the four characters do not
        // cheer in exact sync.
        StartCoroutine(JoyEffect(papaController));
        StartCoroutine(JoyEffect(pepaController));
        StartCoroutine(JoyEffect(mamaController));
        StartCoroutine(JoyEffect(georgeController));

        StaticParams.PushEffectFireworks();
        yield return new WaitForSeconds(2.5f);
        // The fade starts 2.5 s after the fireworks.
        StartCoroutine(StaticParams.AutoFade("Scene10", true));
    }

    IEnumerator JoyEffect(PlayerController _pc){
        yield return new WaitForSeconds(Random.RandomRange(0.01f, 0.5f));
        _pc.animPlayer.SetBool("joy", true);
    }

    void Update() {
    }

    /// <summary>
    /// True while any of the four characters is still walking; false only once all have stopped.
    /// </summary>
    bool GroupWalkCheck(){
        if(mamaController.WalkCheck() ||
 papaController.WalkCheck() ||
 pepaController.WalkCheck() ||
 georgeController.WalkCheck()){
            return true;
        }
        return false;
    }
}
