/*
 * The countdown before the first serve: f_Start(n) shows n, n-1 ... 1, one second each, then raises
 * OnComplete. While isPause is set the countdown holds.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class C_TextEffect : MonoBehaviour {

	public event Action OnComplete;
	public bool isPause;
	public Text _text;

	public void f_Start( int count ) {
		StartCoroutine( _Count( count ) );
	}

	IEnumerator _Count( int count ) {
		for( int i = count; i > 0; i-- ) {
			_text.text = i.ToString();
			float time = 0f;
			while( time < 1f ) {
				if( !isPause ) time += Time.deltaTime;
				yield return null;
			}
		}
		_text.text = "";
		if( OnComplete != null ) OnComplete();
	}
}
