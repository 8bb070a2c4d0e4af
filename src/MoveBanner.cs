using UnityEngine;

/// <summary>
/// Both methods have empty bodies and have no effect when called.
/// </summary>
public class MoveBanner:MonoBehaviour
{
	public void MoeToTop ()
	{

	}

	public void MoeToBottom ()
	{

	}
}
