/*
 * Runs a drag-and-drop scene with two puzzles on top of DragGame, opening each one after the book
 * animation reports its end. Process steps through the fade-in, the dialogue and both games, and
 * after each StartGame it waits for the inherited game flag to go false. The bookAnimEnded flag is
 * set by the book_anim event and cleared after each use. The handlers subscribed in OnEnable only
 * play phrase keys for drops, hints and completion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Scene4 : DragGame
{
    private PlayerController pepaController;
    private PlayerController georgeController;
    private PlayerController mamaController;
    private PlayerController papaController;

    private GameObject puzzle1;
    private GameObject puzzle2;
    private bool controlIsHard;
    bool bookAnimEnded;

    private void Awake()
    {
        pepaController = GameObject.Find("Pepa").GetComponent<PlayerController>();
        georgeController = GameObject.Find("George").GetComponent<PlayerController>();

        puzzle1 = Helpers.Find("Puzzle1");
        puzzle2 = Helpers.Find("Puzzle2");
    }


    void Start() {
        // A stored value of 0 selects the hard controls, and GetInt also returns 0 when the key is
        // absent.
        controlIsHard = PlayerPrefs.GetInt("controlIsHard") == 0 ? true : false;
        StartCoroutine(Process());
    }

    private void OnEnable()
    {
        OnGameFinished += EGameFinished;
        OnDropCorrect += OnDropCorrectMet;
        OnDropWrong += OnDropWrongMet;

        book_anim.OnAnimEndedEvent += OnAnim;

        OnHelperFirst += DragGame_OnHelperFirst;
        OnHelperSecond += DragGame_OnHelperSecond;

        OnDropWrongNoPar += DragGame_OnDropWrongNoPar;
    }

    /// <summary>
    /// Removes exactly the handlers OnEnable added, so the same handlers are never subscribed twice
    /// across enable cycles.
    /// </summary>
    private void OnDisable()
    {
        OnGameFinished -= EGameFinished;
        OnDropCorrect -= OnDropCorrectMet;
        OnDropWrong -= OnDropWrongMet;

        book_anim.OnAnimEndedEvent -= OnAnim;

        OnHelperFirst -= DragGame_OnHelperFirst;
        OnHelperSecond -= DragGame_OnHelperSecond;

        OnDropWrongNoPar -= DragGame_OnDropWrongNoPar;
    }

    void DragGame_OnDropWrongNoPar()
    {

    }
    private void DragGame_OnHelperSecond()
    {
        Debug.Log("DragGame_OnHelperSecond");
    }

    private void DragGame_OnHelperFirst()
    {
        Debug.Log("DragGame_OnHelperFirst");
        SoundEffectsController.StopAnd_Play_By_Name_Once("hp-12", true);
    }


    void Update() {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            // The Q key sets game to true directly, outside the StartGame path.
            game = true;
            Debug.Log("Message");
        }
        if (controlIsHard)
        {
            UpdateHard();
        }
        else
        {
            UpdateEasy();
        }
    }

    void EGameFinished()
    {
        Debug.Log("Finished!!");

        StartCoroutine(Say("hp-19"));
    }
    void OnDropCorrectMet(DragGame_Child _DragGame_Child, DragGame_Parent _DragGame_Parent)
    {
        SoundEffectsController.StopAnd_Play_By_Name_Random(new string[] { "hp-13", "hp-14", "hp-15", "hp-21", "hp-41", "hp-42", "hp-43" }, true);
    }

    void OnDropWrongMet(DragGame_Child _DragGame_Child, DragGame_Parent _DragGame_Parent)
    {
        SoundEffectsController.StopAnd_Play_By_Name_Random(new string[] { "hp-16", "hp-17", "hp-18" }, true);
    }

    void OnAnim(bool _is)
    {
        bookAnimEnded = true;
    }

    IEnumerator Process()
    {
        StartCoroutine(StaticParams.AutoFade());
        yield return new WaitForSeconds(1.2f);

        while (!bookAnimEnded)
        {
            yield return new WaitForEndOfFrame();
        }

        puzzle1.SetActive(true);

        // Cleared right after use, so the later wait for book_puzzle_2 needs a new end event
        // instead of passing at once.
        bookAnimEnded = false;

        while (pepaController.TalkDelayed("hp-10", true))
        {
            yield return new WaitForEndOfFrame();
        }

        OverrideLevelParams(6, false, string.Empty, pepaController);

        StartGame();

        // This line plays after StartGame, so the puzzle is already playable while Pepa speaks.
        while (pepaController.TalkDelayed("hp-11", true))
        {
            yield return new WaitForEndOfFrame();
        }

        // Waits until the running puzzle sets game back to false.
        while (game)
        {
            yield return new WaitForEndOfFrame();
        }

        puzzle1.SetActive(false);

        while (georgeController.TalkDelayed("hp-20", true))
        {
            yield return new WaitForEndOfFrame();
        }

        while (georgeController.TalkDelayed("f-1", true))
        {
            yield return new WaitForEndOfFrame();
        }

        GameObject.Find("Book").GetComponent<Animator>().Play("book_puzzle_2");

        while (!bookAnimEnded)
        {
            yield return new WaitForEndOfFrame();
        }

        puzzle2.SetActive(true);

        bookAnimEnded = false;

        OverrideLevelParams(6, false, string.Empty, pepaController);
        StartGame();

        while (game)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(1f);
        // Fades out and passes Scene4_End, with true as the second argument.
        StartCoroutine(StaticParams.AutoFade("Scene4_End", true));
    }


    /// <summary>
    /// Stops all sound effects first, so the phrase does not overlap a drop or hint sound that is
    /// still playing.
    /// </summary>
    IEnumerator Say(string _phrase)
    {
        SoundEffectsController.StopAll();
        while (pepaController.TalkDelayed(_phrase))
        {
            yield return new WaitForEndOfFrame();
        }
    }
}
