/*
 * Moves the object along movePath in a loop. A ten-second linear tween from 0 to 1 stores its
 * fraction through UpdatePath, and Update places the object there. When the tween completes,
 * RestartPath resets the fraction to 0 and starts the same tween again.
 */
using UnityEngine;

public class Water : MonoBehaviour {

	public Transform[] movePath;
	
	public float percentage = 0f;
	
	// Use this for initialization
	void Start () {
		
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 10f, "easetype", iTween.EaseType.linear, 
			"onupdate", "UpdatePath", "oncomplete", "RestartPath"));
	}
	
	// Update is called once per frame
	void Update () {
	
		iTween.PutOnPath(gameObject, movePath, percentage);
	}
	
	void UpdatePath(float newValue){
		percentage = newValue;
	}
	
	void RestartPath(){
		percentage = 0f;
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 10f, "easetype", iTween.EaseType.linear, 
			"onupdate", "UpdatePath", "oncomplete", "RestartPath"));
			
	}
	
	void OnDrawGizmos(){
		iTween.DrawPath(movePath, Color.cyan);
	}
}
