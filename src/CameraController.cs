/*
 * Moves and zooms an orthographic camera toward a target in each LateUpdate. The target is either
 * a fixed point set by SetTarget or a Transform tracked after SetFollow. Each frame it lerps
 * position and orthographicSize by deltaTime times the matching speed, which slows the camera as
 * it nears the target. It also sets isInMoveNow until the camera is within 0.1 units of the
 * target. Nothing moves until moveAllowed is true.
 */
using UnityEngine;

public class CameraController : MonoBehaviour 
{
	public static CameraController instance;

	public bool moveAllowed;

	public float speedMove = 1.0f;

	public float speedScale = 1.0f;

	private bool needFollow;

	private Vector2 posTarget;
	private Transform trFollowFarget;
	/// <summary>
	/// This starts as the camera's own size, so movement does not change the zoom until SetScale is
	/// called.
	/// </summary>
	private float targetScale;

	public Camera curCamera;

	private	bool isInMoveNow;

	void Awake () 
	{
		instance = this;
		curCamera = GetComponent<Camera>();
		targetScale = curCamera.orthographicSize; 
	}


	void LateUpdate ()
	{
		if(moveAllowed)
		{
			if(!needFollow)
			{
				// Z is always pinned to -10. Example: at speedMove 1 and 60 fps, each frame covers
				// about 1/60 of the remaining gap.
				transform.position = Vector3.Lerp(transform.position,new Vector3(posTarget.x, posTarget.y, -10),Time.deltaTime * speedMove);

				curCamera.orthographicSize = Mathf.Lerp(curCamera.orthographicSize,targetScale,Time.deltaTime * speedScale);

				// Only x and y are compared, because the position converts to a Vector2.
				isInMoveNow = Vector2.Distance(transform.position,posTarget) < 0.1f ? false : true;
			}
			else if(needFollow && trFollowFarget)
			{
				// Tracks the target's current position each frame, and does nothing once the
				// followed object is gone.
				transform.position = Vector3.Lerp(transform.position,new Vector3(trFollowFarget.position.x, trFollowFarget.position.y, -10),Time.deltaTime * speedMove);

				curCamera.orthographicSize = Mathf.Lerp(curCamera.orthographicSize,targetScale,Time.deltaTime * speedScale);
				isInMoveNow = Vector2.Distance(transform.position,trFollowFarget.position) < 0.1f ? false : true;
			}

		}
	}

	public void SetTarget(float _x,float _y)
	{
		posTarget = new Vector2(_x,_y);
	}
	public void SetTarget(Vector2 _vec)
	{
		posTarget = _vec;
	}

	public void SetTarget(Transform _tr)
	{
		// The position is copied once, so later moves of this Transform are not followed.
		posTarget = _tr.position;
	}

	public void SetTarget(string _targetName)
	{
			posTarget = GameObject.Find(_targetName).transform.position;
			Debug.Log(posTarget);
	}
		
	public void SetScale(float _sc)
	{
		targetScale = _sc;
	}

	public void AllowMove(bool _allowed)
	{
		moveAllowed = _allowed;
	}

	public void SetSpeedMove(float _speed)
	{
		speedMove = _speed;
	}

	public void SetSpeedScale(float _speed)
	{
		speedScale = _speed;
	}

	public void SetFollow(Transform _tr)
	{
		trFollowFarget = _tr;
		needFollow = true;
	}

	public void StopFollow()
	{
		// The last followed position becomes the fixed target, so the camera settles there instead
		// of jumping back to an older target; with the followed object gone it settles where it is.
		posTarget = trFollowFarget ? trFollowFarget.transform.position : transform.position;
		needFollow = false;
	}

	public bool IsCameraInMoveNow()
	{
		Debug.Log(isInMoveNow);
		return isInMoveNow;
	}

}
