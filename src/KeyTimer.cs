/*
 * Times one run: Start stores the frame time, and HitFinish logs how many seconds have passed
 * since then.
 */
using UnityEngine;

public class KeyTimer : MonoBehaviour {
	
	private float startTime;
	
	// Use this for initialization
	void Start () {
		startTime = Time.time;
	}
	
	public void HitFinish(){
		Debug.Log("reached the finish in " + (Time.time - startTime) + " seconds");
	}
}
