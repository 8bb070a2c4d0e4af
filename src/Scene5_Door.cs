/*
 * Represents one door in the row. On waking it finds its room-number text, face panel and item
 * anchor among its prefab's objects. Scene5 then places it and gives it a number and a wanted
 * item. When tapped, Action stops Pepa's reminder and plays the door type's effect, an optional
 * sound and a Pepa line. It then raises the static OnFinished event that Scene5 waits on. GetThing
 * later fades the wanted item and glides it onto the door's item anchor.
 */
using System.Collections;
using UnityEngine;

public class Scene5_Door : MonoBehaviour
{
    public DoorType thisDoorType;

    /// <summary>
    /// Scene5's reminder loop keeps running while this is false.
    /// </summary>
    public bool isClichOnDoorDone = false;

    [HideInInspector]
    public Transform StopPoint;
    GameObject TableFace;
    TextMesh currrentTextMeshRoomNumber;
    /// <summary>
    /// Assigned by Scene5 only to the non-hippo doors it places in the row.
    /// </summary>
    public Scene5_PodnosParams myWantedThing;
    public Transform myWantedThingTransform;
    /// <summary>
    /// Set by Scene5's placement pass so each door is placed or moved only once.
    /// </summary>
    public bool isUsed;

    public delegate void Finished(bool _finished);
    /// <summary>
    /// Static, so all doors share one event. Scene5 subscribes in its Awake, and Say raises it
    /// after every door's line.
    /// </summary>
    public static event Finished OnFinished;

    void Awake()
    {
        StopPoint = transform.FindChild("StopPoint");

        // Searches from the root, inactive objects included, matching exact names. A later object
        // with the same name overwrites an earlier match.
        foreach (var item in this.transform.root.GetComponentsInChildren<Transform>(true))
        {
            if (item.name == "Number room")
                currrentTextMeshRoomNumber = item.GetComponent<TextMesh>();
            else if (item.name == "TableFace")
                TableFace = item.gameObject;
            else if (item.name == "PodnosPoint")
                myWantedThingTransform = item;
        }
    }

    void Start()
    {
        // Only the giraffe door changes drawing at start, moving the giraffe to the Background
        // layer with its wall ordered below it.
        switch (thisDoorType)
        {
            case DoorType.nosorog:
                break;
            case DoorType.giraffe:
                {
                    StaticParams.SetLayer("Jiraffe_papa", "Background");
                    StaticParams.SetOrderInLayer("Jiraffe_papa", -20);
                    StaticParams.SetOrderInLayer("WalllGiraffe", -30);
                    break;
                }
            case DoorType.lenivec:
                break;
            case DoorType.bizon:
                break;
            case DoorType.bober:
                break;
            case DoorType.coon:
                break;
            case DoorType.cat:
                break;
            case DoorType.reserved:
                break;
            case DoorType.hippo:
                break;
            default:
                break;
        }
    }

    public void Action(PlayerController _pepa)
    {
        // A tap ends the repeating reminder for this door.
        Scene5.instance.StopHelper();

        GetComponent<Animator>().Play("TurnTable");
        Debug.Log("Clicked On Door " + thisDoorType);

        switch (thisDoorType)
        {
            case DoorType.nosorog:
                transform.parent.GetComponent<Animator>().enabled = true;
                StartCoroutine(Click(_pepa, "hp-25", "richanie"));
                break;
            case DoorType.giraffe:
                {
                    transform.root.GetComponent<Animator>().enabled = true;
                    StartCoroutine(Click(_pepa, "hp-27", "hp-26"));
                }
                break;
            case DoorType.lenivec:
                {
                    (Helpers.Find("Door3_sleepParticle", typeof(GameObject)) as GameObject).SetActive(true);
                    StartCoroutine(Click(_pepa, "hp-28", "zevanie"));

                    break;
                }
            case DoorType.bizon:
                {
                    (Helpers.Find("Effect_bizon", typeof(GameObject)) as GameObject).SetActive(true);
                    StartCoroutine(Click(_pepa, "hp-29", "m-1"));

                    break;
                }
            case DoorType.bober:
                {
                    GameObject Effect = Helpers.Find("water_effect", typeof(GameObject)) as GameObject;
                    StaticParams.SetOrderInLayer(Effect.transform, 5);
                    Effect.SetActive(true);
                    StartCoroutine(Click(_pepa, "hp-30", "m-2"));

                    break;
                }
            case DoorType.coon:
                {
                    StartCoroutine(Click(_pepa, "hp-31", "m-3"));

                    break;
                }
            case DoorType.cat:
                {
                    (Helpers.Find("Particle_Sing_01", typeof(GameObject)) as GameObject).SetActive(true);
                    StartCoroutine(Click(_pepa, "hp-32", string.Empty));

                    break;
                }
            case DoorType.reserved:
                StartCoroutine(Click(_pepa, "hp-33", string.Empty));
                break;
            case DoorType.hippo:
                StartCoroutine(Click(_pepa, "hp-34", string.Empty));
                break;
            default:
                break;
        }
    }

    IEnumerator Click(PlayerController _pepa, string pepaPhrase, string soundEffect)
    {
        // When a sound is named, it is queued and the wait lasts until its hash is neither playing
        // nor still in the play queue. Only then does Pepa speak.
        if (soundEffect != string.Empty)
        {
            int hash = SoundEffectsController.Play_By_Name_Delayed(soundEffect, true);
            // This wait continues while the clip waits in the play queue behind another line or
            // plays (IsThisClipPlaying returns true for the current track's hash).
            while (SoundEffectsController.IsThisClipPlaying(hash) || SoundEffectsController.list_PlayQueue.Exists(c => c.GetHashCode() == hash))
            {
                yield return new WaitForEndOfFrame();
            }
        }

        StartCoroutine(Say(_pepa, pepaPhrase));
    }
    IEnumerator Say(PlayerController _pepa, string _phrase)
    {
        SoundEffectsController.StopAll();
        while (_pepa.TalkDelayed(_phrase, true))
        {
            yield return new WaitForEndOfFrame();
        }
        // One more second after Pepa's line, then the event sets Scene5's isDoorActionsEnded and
        // ends its wait.
        yield return new WaitForSeconds(1);
        OnFinished(true);
    }

    public void MakeHelperEffect()
    {

    }

    public void SetRoomNumber(int _num)
    {
        // Scene5 passes 1-based numbers in row order.
        currrentTextMeshRoomNumber.text = _num.ToString();
    }

    public void ShowCurrentFace()
    {
        TableFace.SetActive(true);
    }

    public void GetThing()
    {
        // The animator is switched off so it no longer drives the item while GetMyThing moves it.
        myWantedThing.goSceneThing.GetComponent<Animator>().enabled = false;
        StartCoroutine(GetMyThing());
    }
    IEnumerator GetMyThing()
    {
        StartCoroutine(StaticParams.LerpColor(myWantedThing.goSceneThing, 0));
        do
        {
            // Each frame closes deltaTime * 5 of the remaining gap, about 8% at 60 fps. The item
            // slows as it nears and stops within 0.005 units of the anchor.
            myWantedThing.goSceneThing.transform.position = Vector2.Lerp(myWantedThing.goSceneThing.transform.position, myWantedThingTransform.position, Time.deltaTime * 5);
            yield return new WaitForEndOfFrame();
        }
        while (Vector2.Distance(myWantedThing.goSceneThing.transform.position, myWantedThingTransform.position) > 0.005f);

    }
}
