using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on each character. Walks move the transform toward named points at walkSpeed, with the
/// walk animation chosen by WalkSetWalkAnimType, facing the way of travel (localScale.x positive
/// faces right). Talk and TalkDelayed are polled every frame by the scenes: the first call starts the
/// line, later calls answer true while it plays or waits in the queue, and false once it has ended or
/// was stopped; a call that does not follow a poll of the frame before starts the line again, unless
/// it still plays.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public delegate void delAnim();

	/// <summary>
	/// Raised by the animation event EventPlayerAnimEnded, at the end of the finale clip.
	/// </summary>
	public static event delAnim OnAnimationEnded;

	public PlayerType playerType;
	public float walkSpeed = 2f;
	[HideInInspector]
	public Animator animPlayer;
	[HideInInspector]
	public float points;

	private WalkAnimType walkAnimType = WalkAnimType.Walk;
	private List<Vector3> list_WalkPoints = new List<Vector3>();
	private float currentWalkSpeed;
	private bool isSitAfterWalk;

	// Per phrase: the hash of the clip started and the frame of the last call.
	private Dictionary<string, int[]> dict_Talks = new Dictionary<string, int[]>();
	private string randomPhrase;
	private int talkHashNow;

	void Awake()
	{
		animPlayer = GetComponent<Animator>();
	}

	void Update()
	{
		if (list_WalkPoints.Count > 0)
		{
			Vector3 target = new Vector3(list_WalkPoints[0].x, list_WalkPoints[0].y, transform.position.z);
			if (target.x != transform.position.x)
			{
				Face(target.x > transform.position.x);
			}
			transform.position = Vector3.MoveTowards(transform.position, target, currentWalkSpeed * Time.deltaTime);
			if (transform.position == target)
			{
				list_WalkPoints.RemoveAt(0);
				if (list_WalkPoints.Count == 0)
				{
					animPlayer.SetBool(walkAnimType.ToString(), false);
					if (isSitAfterWalk)
					{
						Sit();
					}
				}
			}
		}

		// The mouth stops once the line has ended.
		if (talkHashNow != 0 && !IsLinePlaying(talkHashNow))
		{
			talkHashNow = 0;
			animPlayer.SetBool("IdleTalking", false);
		}
	}

	#region Walk

	public void Walk(string _pointName)
	{
		Walk(_pointName, walkSpeed);
	}

	/// <summary>
	/// Walks to the point at the given speed (units a second) instead of walkSpeed; the queue added
	/// after it is walked at the same speed.
	/// </summary>
	public void Walk(string _pointName, float _speed)
	{
		list_WalkPoints.Clear();
		currentWalkSpeed = _speed;
		WalkAddQueue(_pointName);
	}

	/// <summary>
	/// Walks that far to the right.
	/// </summary>
	public void Walk(float _distance)
	{
		list_WalkPoints.Clear();
		currentWalkSpeed = walkSpeed;
		list_WalkPoints.Add(transform.position + Vector3.right * _distance);
		animPlayer.SetBool(walkAnimType.ToString(), true);
	}

	public void WalkAddQueue(string _pointName)
	{
		list_WalkPoints.Add(GameObject.Find(_pointName).transform.position);
		animPlayer.SetBool(walkAnimType.ToString(), true);
	}

	/// <summary>
	/// True while a point is left to walk to, from the call of Walk on.
	/// </summary>
	public bool WalkCheck()
	{
		return list_WalkPoints.Count > 0;
	}

	public void WalkStop()
	{
		WalkStop(WalkDirection.none);
	}

	public void WalkStop(WalkDirection _direction)
	{
		list_WalkPoints.Clear();
		isSitAfterWalk = false;
		animPlayer.SetBool(walkAnimType.ToString(), false);
		switch (_direction)
		{
			case WalkDirection.left:
				Face(false);
				break;
			case WalkDirection.right:
				Face(true);
				break;
			case WalkDirection.inverse:
				Face(transform.localScale.x < 0);
				break;
		}
	}

	/// <summary>
	/// The Animator bool named as the type (Walk, SpecRun, Run, BagWalk) is on while walking.
	/// </summary>
	public void WalkSetWalkAnimType(WalkAnimType _type)
	{
		animPlayer.SetBool(walkAnimType.ToString(), false);
		walkAnimType = _type;
		animPlayer.SetBool(walkAnimType.ToString(), WalkCheck());
	}

	/// <summary>
	/// Sits down at once, or when the walk in progress has ended.
	/// </summary>
	public void Sit()
	{
		isSitAfterWalk = WalkCheck();
		if (!isSitAfterWalk)
		{
			animPlayer.SetBool("sitIdle", true);
		}
	}

	private void Face(bool _right)
	{
		Vector3 scale = transform.localScale;
		scale.x = _right ? Mathf.Abs(scale.x) : -Mathf.Abs(scale.x);
		transform.localScale = scale;
	}

	#endregion Walk

	#region Talk

	/// <summary>
	/// Stops every sound and says the line at once.
	/// </summary>
	public bool Talk(string _phrase, bool isStrongNameEqual)
	{
		if (IsTalkContinued(_phrase))
			return TalkGoesOn(_phrase);
		return TalkStarted(_phrase, SoundEffectsController.StopAnd_Play_By_Name_Once(_phrase, isStrongNameEqual));
	}

	/// <summary>
	/// Says the line after the sounds queued before it.
	/// </summary>
	public bool TalkDelayed(string _phrase)
	{
		if (IsTalkContinued(_phrase))
			return TalkGoesOn(_phrase);
		return TalkStarted(_phrase, SoundEffectsController.Play_By_Name_Delayed(_phrase));
	}

	public bool TalkDelayed(string _phrase, bool isStrongNameEqual)
	{
		if (IsTalkContinued(_phrase))
			return TalkGoesOn(_phrase);
		return TalkStarted(_phrase, SoundEffectsController.Play_By_Name_Delayed(_phrase, isStrongNameEqual));
	}

	/// <summary>
	/// Picks one phrase on the first call and keeps to it while it is polled.
	/// </summary>
	public bool TalkDelayed_RandomPhrase(string[] _phrases, bool isStrongNameEqual)
	{
		if (randomPhrase == null || !IsTalkContinued(randomPhrase))
		{
			randomPhrase = _phrases[Random.Range(0, _phrases.Length)];
		}
		return TalkDelayed(randomPhrase, isStrongNameEqual);
	}

	public void StopTalking()
	{
		SoundEffectsController.StopAll();
		talkHashNow = 0;
		animPlayer.SetBool("IdleTalking", false);
	}

	/// <summary>
	/// Moves the mouth without a line.
	/// </summary>
	public void SimulateIdleTalking(bool _isOn)
	{
		animPlayer.SetBool("IdleTalking", _isOn);
	}

	private bool IsTalkContinued(string _phrase)
	{
		return dict_Talks.ContainsKey(_phrase) && (dict_Talks[_phrase][1] >= Time.frameCount - 1 || IsLinePlaying(dict_Talks[_phrase][0]));
	}

	private bool TalkGoesOn(string _phrase)
	{
		int[] talk = dict_Talks[_phrase];
		talk[1] = Time.frameCount;
		if (IsLinePlaying(talk[0]))
			return true;
		dict_Talks.Remove(_phrase);
		return false;
	}

	private bool TalkStarted(string _phrase, int _hash)
	{
		if (_hash == 0)
		{
			dict_Talks.Remove(_phrase);
			return false;
		}
		dict_Talks[_phrase] = new int[] { _hash, Time.frameCount };
		talkHashNow = _hash;
		animPlayer.SetBool("IdleTalking", true);
		return true;
	}

	/// <summary>
	/// A clip is playing while it is queued or its track is listed.
	/// </summary>
	private static bool IsLinePlaying(int _hash)
	{
		foreach (AudioClip item in SoundEffectsController.list_PlayQueue)
		{
			if (item.GetHashCode() == _hash)
				return true;
		}
		foreach (SoundTrack item in SoundEffectsController.list_PlayQueue_SoundTrack)
		{
			if (item.AudioSrc.clip.GetHashCode() == _hash)
				return true;
		}
		return false;
	}

	#endregion Talk

	/// <summary>
	/// Animation event of the finale clip.
	/// </summary>
	public void EventPlayerAnimEnded()
	{
		OnAnimationEnded();
	}
}
