/*
 * Animates its object each frame with whichever effects are switched on: pulsing scale, steady
 * rotation on all three axes, and colour cycling on the renderer's material.
 */
using UnityEngine;

public class Tricks : MonoBehaviour {

	public GameObject ball;
	
	public bool rotateOverTime = true;
	public float rotateSpeed = 60;
	
	public bool changeScaleOverTime;
	Vector3 currentScale;
	
	public float minScale = .1f;
	public float maxScale = 5f;
	
	public float scaleRate = 10f;
	
	float lastScaleTime;
	
	public float pulse = 1f;
	
	public float xRotationAngles;
	public float yRotationAngles;
	public float zRotationAngles;
	
	public bool changeColorOverTime;

	public bool useRandomColors;
	
	public Color colorA = Color.red;
	public Color colorB = Color.blue;
	public float lerpTime = .5f;
	
	// Use this for initialization
	void Start () {
	
		lastScaleTime = 0;
		currentScale = transform.localScale;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(changeScaleOverTime){
			ChangeScaleOverTime();
		}
		
		if(rotateOverTime){
			RotateOverTime();
		}
		
		if(changeColorOverTime){
			ChangeColorOverTime();
		}
		
	}
	
	void ChangeScaleOverTime(){
		
		// Scale changes by scaleRate per second on every axis, and the sign flips every pulse
		// seconds; with 10 and 1 it grows about 10 units per axis, then shrinks back.
		transform.localScale += new Vector3(1,1,1) * scaleRate * Time.deltaTime;
		
		if(Time.time-lastScaleTime >= pulse){
			lastScaleTime = Time.time;
			scaleRate = -scaleRate;
		}
		
	}
	
	void RotateOverTime(){
		
		// The angle fields accumulate, so at 60 degrees per second each axis turns fully every 6
		// seconds.
		transform.eulerAngles = new Vector3(xRotationAngles+=(rotateSpeed*Time.deltaTime),yRotationAngles+=(rotateSpeed*Time.deltaTime),zRotationAngles+=(rotateSpeed* Time.deltaTime));
			
	}
	
	void ChangeColorOverTime(){
		
		if(useRandomColors){
			Color newColor;
			float red = Random.value;
			float green = Random.value;
			float blue = Random.value;
			
			newColor = new Color(red, green, blue);
			
			renderer.material.color  = newColor;
			
		}
		else{
			
			// PingPong divided by lerpTime runs 0..1..0, so with 0.5 the colour goes from A to B
			// in half a second and back.
			renderer.material.color = Color.Lerp(colorA, colorB, Mathf.PingPong(Time.time, lerpTime) / lerpTime);
			
		}
		
	}
	
}
