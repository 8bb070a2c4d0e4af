/*
 * Receivers for animation events. Each one either raises the static OnAnimationEnded event or
 * forwards to the matching scene singleton or component.
 */
using UnityEngine;

public class OnAnimatorEvents:MonoBehaviour
{
	public delegate void delAnim();

	public static event delAnim OnAnimationEnded;

	public void EventAnimEnded ()
	{
		// Raises the static event; with no subscriber nothing happens.
		if (OnAnimationEnded != null)
			OnAnimationEnded ();
	}

	public void Scene8_MenuEnded ()
	{
		Scene8_Podnos.instance.ShowWantedFoodInMenu ();
	}

	public void Scene8_MenuEndedClosed ()
	{
		Scene8.instance.MenuCloseEvent (gameObject);
	}

	/// <summary>
	/// Calls whichever of the two singletons exists, or both if both do.
	/// </summary>
	public void Scene7_CloudOpened ()
	{
		if (EntityController.instance)
		{
			EntityController.instance.CloudTimeToShowEntity ();
		}
		if (Scene12.instance)
		{
			Scene12.instance.CloudTimeToShowEntity ();
		}
	}

	public void Scene7_CloudFinish ()
	{
		gameObject.SetActive (false);
	}

	public void Scene5_TurnTable ()
	{
		GetComponent<Scene5_Door> ().ShowCurrentFace ();
	}

	public void MainMenuBookPageMiddlePos()
	{
		MainMenuController.Instance.BookMiddlePosEvent();
	}
}
