/*
 * The intro clouds: f_Start slides each cloud (a child) off its side of the screen and raises
 * OnComplete when they are gone; f_ReturnToStartPos brings them back for another start.
 */
using System;
using System.Collections.Generic;
using Assets._Scripts.All;
using DG.Tweening;
using UnityEngine;

public class C_CloudEffect : MonoBehaviour {

	public event Action OnComplete;
	public float _time = 1f;
	public float _distance = 20f;

	private List<Vector3> _startPos = new List<Vector3>();

	void Awake() {
		foreach( Transform cloud in transform ) {
			_startPos.Add( cloud.position );
		}
	}

	public void f_Start() {
		foreach( Transform cloud in transform ) {
			float side = cloud.position.x < transform.position.x ? -1f : 1f;
			cloud.DOMove( cloud.position + new Vector3( side * _distance, 0f ), _time, false );
		}
		Feature.Invoke( _time, () => {
			if( OnComplete != null ) OnComplete();
		} );
	}

	public void f_ReturnToStartPos() {
		for( int i = 0; i < transform.childCount; i++ ) {
			transform.GetChild( i ).position = _startPos[i];
		}
	}
}
