/*
 * The tutorial hand: shown over the family member about to receive the ball, hidden when the child
 * taps. The first tap saves "firstHit", so the hand does not come back in later matches.
 */
using Assets._Scripts.All;
using Assets._Scripts.Game;
using UnityEngine;

public class C_Tuturial : MonoBehaviour {

	public void f_ActiveTutor( Player target ) {
		// The computer Dolphins need no hint.
		if( CrossSetings.MenuSetings.IsSingle && target is DolphinsFamilyMember ) {
			return;
		}
		transform.position = target.transform.position;
		gameObject.SetActive( true );
	}

	public void f_DeActiveTutor() {
		gameObject.SetActive( false );
		PlayerPrefs.SetInt( "firstHit", 1 );
	}
}
