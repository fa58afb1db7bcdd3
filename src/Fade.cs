/*
 * Creates iTween's camera fade overlay on Awake, which the level scripts later fade in.
 */
using UnityEngine;

public class Fade : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		iTween.CameraFadeAdd( );
	}
	
	void Start () {
	
	}

	void Update(){
	
	}
}
