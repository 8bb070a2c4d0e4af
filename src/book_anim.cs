/*
 * Order activates the object in one, and AnimEnd, when called, raises OnAnimEndedEvent with true
 * for its subscribers.
 */
using UnityEngine;

public class book_anim : MonoBehaviour 
{
	/// <summary>
	/// This is set in Start, so it stays null until this object's first frame.
	/// </summary>
	public static book_anim instance;
    public delegate void AnimEnded(bool _bool);
    public static event AnimEnded OnAnimEndedEvent;

    public GameObject one;

	// Use this for initialization
	void Start () 
	{
		instance = this;
	}

	public void Order()
	{
        one.SetActive(true);
	}

    public void AnimEnd()
    {
        if (OnAnimEndedEvent != null)
            OnAnimEndedEvent(true);
    }
}
