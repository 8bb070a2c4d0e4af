/*
 * The crab beside the court cheers every point, whichever side scores.
 */
using UnityEngine;

public class C_Krab : MonoBehaviour {

	public Animator _animator;

	public void f_KrabGol() {
		_animator.Play( "gol" );
	}
}
