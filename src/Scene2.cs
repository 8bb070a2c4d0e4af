/*
 * Runs the scene-2 paying game: the player drags coins onto a drop target until their values add
 * up exactly to a random cake price. DragGame raises static events, and OnDropMoney reacts to each
 * correct drop by comparing the running deposit with the price. It then finishes, re-arms the game
 * with a fresh coin, or shows the surplus and sends the coin back. Process frames the view before
 * calling StartGame, and RefreshText keeps the deposit label in step with currentDeposit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene2 : DragGame {

	PlayerController pepaController;
	TextMesh textPrice ;
	TextMesh TextCurrentDeposit;
	int price;   // цена торта
	int currentDeposit;  // текущий депозит
    GameObject go1, go2;
    bool controlIsHard;

    void Awake()
    {
        pepaController = GameObject.Find ("Pepa").GetComponent<PlayerController>();
        textPrice = GameObject.Find ("TextPrice").GetComponent<TextMesh>();
        TextCurrentDeposit = GameObject.Find ("TextCurrentDeposit").GetComponent<TextMesh>();

        // Integer Random.Range excludes its upper bound, so the price is 5 to 19.
        price = Random.Range(5, 20);
    }

    void Start()
    {
        // A stored value of 0 selects the hard control scheme; 0 is also what GetInt returns when
        // the key was never saved.
        controlIsHard = PlayerPrefs.GetInt("controlIsHard") == 0 ? true : false;
        // The events are static, so OnDisable removes each handler again. Otherwise a later load
        // of this scene would leave the old, destroyed instance subscribed.
        DragGame.OnGameFinished += GameFinished;
        DragGame.OnDropCorrect += OnDropMoney;
        DragGame.OnHelperFirst += DragGame_OnHelperFirst;
        DragGame.OnHelperSecond += DragGame_OnHelperSecond;
        DragGame.OnDropWrongNoPar += DragGame_OnDropWrongNoPar;

        StartCoroutine (Process ());
    }
    void OnDisable()
    {
        DragGame.OnGameFinished -= GameFinished;
        DragGame.OnDropCorrect -= OnDropMoney;
        DragGame.OnHelperFirst -= DragGame_OnHelperFirst;
        DragGame.OnHelperSecond -= DragGame_OnHelperSecond;
        DragGame.OnDropWrongNoPar -= DragGame_OnDropWrongNoPar;
    }

    void DragGame_OnDropWrongNoPar ()
    {
    }

    void DragGame_OnHelperSecond()
    {
        Debug.Log("DragGame_OnHelperSecond");
    }

    void DragGame_OnHelperFirst()
    {
        Debug.Log("DragGame_OnHelperFirst");

        SoundEffectsController.StopAnd_Play_By_Name_Once("hp-3", true); 
    }

    void Update()
    {

        if (controlIsHard)
        {
            UpdateHard();
        }
        else
        {
            UpdateEasy();
        }
    }
    void GameFinished()
    {
    }

    void OnDropMoney(DragGame_Child _DragGame_Child, DragGame_Parent _DragGame_Parent)
    {
        // Example with price 12 and a deposit of 10: a 2-coin gives 12 and ends the game, and a
        // 1-coin gives 11 and re-arms it. A 5-coin gives 15, which is shown and then rolled back.
        int sum = currentDeposit + _DragGame_Child.objValue;
        Debug.Log(_DragGame_Child.name + "  " + sum);
        if (sum == price)
        {
            currentDeposit = sum;
            RefreshText();
            SoundEffectsController.StopAnd_Play_By_Name_Random(new string[] { "hp-15", "hp-19",
            "hp-21", "hp-41", "hp-42", "hp-43" }, true);
            StartCoroutine(StaticParams.AutoFade("Scene2_End", true));
        }
        else if (sum < price)
        {
            // After each short drop the game restarts with the same settings, and a new copy of
            // the coin appears where the used one started, so the same value can be paid again.
            OverrideLevelParams(1, false, string.Empty, pepaController);
            StartGame();
            currentDeposit = sum;
            SpawnMoney(_DragGame_Child);
            RefreshText();

            SoundEffectsController.StopAnd_Play_By_Name_Random(new string[] { "hp-15", "hp-19",
            "hp-21", "hp-41", "hp-42", "hp-43" }, true);

        }
        else if (sum > price)
        {
            SoundEffectsController.StopAnd_Play_By_Name_Random(new string[] { "hp-4", "hp-5" }, true);
            StartCoroutine(TooMuchMoney(_DragGame_Child, _DragGame_Child.objValue));
        }


    }

    void AnalyseAction()
    {
    }

    IEnumerator Process()
    {

             
        // Aspect ratios of 1.5 and wider share one framing at scale 3.58. Narrower screens, such
        // as 4:3 at about 1.33, get a larger scale of 4.53.
        if (Camera.main.aspect >= 1.7)
        {
            CameraController.instance.moveAllowed = true;
            CameraController.instance.SetTarget(new Vector2(0, 0));
            CameraController.instance.SetScale(3.58f);
        }
        else if(Camera.main.aspect >= 1.5)
        {
            CameraController.instance.moveAllowed = true;
            CameraController.instance.SetTarget(new Vector2(0, 0));
            CameraController.instance.SetScale(3.58f);
        }
        else 
        {
            CameraController.instance.moveAllowed = true;
            CameraController.instance.SetTarget(new Vector2(0, 0));
            CameraController.instance.SetScale(4.53f);
        }


        RefreshText();

    

        StartCoroutine(StaticParams.AutoFade());
        yield return new WaitForSeconds(1.2f);

        if (Camera.main.aspect >= 1.7)
        {
            CameraController.instance.SetTarget(0.78f, -1.17f);
            CameraController.instance.SetScale(3.08f);
        }
        else if(Camera.main.aspect >= 1.5)
        {
            CameraController.instance.SetTarget(0.78f, -1.17f);
            CameraController.instance.SetScale(3.08f);
        }
        else 
        {
            Debug.Log("4:3");
            CameraController.instance.SetTarget(1.75f, -0.74f);
			CameraController.instance.SetScale(3.4f);
        }

        yield return new WaitForSeconds(1.2f);
        SoundEffectsController.StopAnd_Play_By_Name_Once("hp-3", true); 
     

        OverrideLevelParams(1, false, string.Empty, pepaController);
        StartGame();
    }

    void RefreshText()
    {
        TextCurrentDeposit.GetComponent<MeshRenderer>().sortingOrder = 10;

        // The label is blue with a '<' while short of the price, red with a '>' when over it, and
        // a blue 'OK!' on an exact match. Each change replays TextAnimOK.
        if (currentDeposit < price)
        {
            TextCurrentDeposit.GetComponent<Animator>().Play("TextAnimOK");
            TextCurrentDeposit.text = currentDeposit.ToString() + " < " + price.ToString();
            TextCurrentDeposit.color = new Color32(0, 0, 255, 255);
        }
        else if (currentDeposit > price)
        {
            TextCurrentDeposit.GetComponent<Animator>().Play("TextAnimOK");
            TextCurrentDeposit.text = currentDeposit.ToString() + " > " + price.ToString();
            TextCurrentDeposit.color = new Color32(255, 0, 0, 255);
        }
        else if (currentDeposit == price)
        {
            TextCurrentDeposit.GetComponent<Animator>().Play("TextAnimOK");
            TextCurrentDeposit.text = "OK!";
            TextCurrentDeposit.color = new Color32(0, 0, 255, 255);
        }
    }

    IEnumerator TooMuchMoney(DragGame_Child _DragGame_Child, int _moneyToAdd)
    {
        // Example with deposit 10, price 12 and a 5-coin: after 1.5 seconds the label reads 15 >
        // 12 in red while the coin plays coinBack. After another 1.5 seconds it returns to 10 <
        // 12.
        yield return new WaitForSeconds(1.5f);

        currentDeposit += _moneyToAdd;
        RefreshText();
        _DragGame_Child.GetComponent<Animator>().Play("coinBack"); 


        yield return new WaitForSeconds(1.5f);

        currentDeposit -= _moneyToAdd;
        RefreshText();

        StartCoroutine(MoveBack(_DragGame_Child.transform)); 
        // The coin is then reset for another drag: its sprite layer and order are restored and the
        // Animator that MoveToCorrectPlace switched on is turned off. Its collider is enabled
        // before the game is re-armed.
        _DragGame_Child.ReturnDefault__OrderInLayer();
        _DragGame_Child.ReturnDefault__SortingLayer();
        _DragGame_Child.GetComponent<Animator>().enabled = false;
        _DragGame_Child.GetComponent<BoxCollider2D>().enabled = true;
        OverrideLevelParams(1, false, string.Empty, pepaController);
        StartGame();
    }


    public override IEnumerator MoveToCorrectPlace(Transform _from, Transform _to)
    {
        do
        {
            // Each Lerp step covers a fraction of the remaining distance, so it slows near the
            // target and never quite reaches it. That is why the loop stops within 0.005 units
            // instead of at zero.
            _from.position = Vector2.Lerp(_from.position, _to.position, Time.deltaTime * 5f);
            yield return new WaitForEndOfFrame();
        }
        while (Vector2.Distance(_from.position, _to.position) > 0.005f);

        _from.GetComponent<DragGame_Child>().ReturnDefault__OrderInLayer();
        _from.GetComponent<DragGame_Child>().ReturnDefault__SortingLayer();
        _from.GetComponent<Animator>().enabled = true;
        _from.GetComponent<Animator>().Play("coin");
          
    }

    void SpawnMoney(DragGame_Child _oldMoney)
    {
        // The prefab path is built from the dropped coin's name. Renaming the copy to the prefab's
        // name drops Unity's (Clone) suffix, so the same lookup still works when that copy is
        // dropped later.
        var monetka = Resources.Load<GameObject> ("Scene2/" + _oldMoney.name);
        GameObject go = Instantiate (monetka, _oldMoney.defaultPosition, Quaternion.identity);
        go.name = monetka.name; 
    }
}
