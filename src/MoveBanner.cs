using UnityEngine;

/// <summary>
/// Moves the ad banner. No ad network is linked in (an ad stand-in): each method only says what it
/// would do.
/// </summary>
public class MoveBanner:MonoBehaviour
{
	public void MoeToTop ()
	{
		Debug.Log("ad: banner to the top");
	}

	public void MoeToBottom ()
	{
		Debug.Log("ad: banner to the bottom");
	}
}
