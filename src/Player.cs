/*
 * Moves a physics body with the arrow or WASD keys by adding acceleration to its velocity each
 * frame. It tells the KeyTimer when it enters the finish trigger.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	
	public KeyTimer timer;
	
	public float maxWalkSpeed = 5f;
	public float accelerationRate = 5f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		GetInput();
	}
	
	void GetInput(){
		
		if(Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)){
			// Adds accelerationRate per second; at 5 and a 0.02 second frame that is 0.1 per
			// frame.
			rigidbody.velocity += new Vector3(accelerationRate * Time.deltaTime, 0, 0);
			
			
		}
		
		
		else if(Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A)){
			rigidbody.velocity += new Vector3(-accelerationRate * Time.deltaTime, 0, 0);
			
			
		}
		
		else{
			
			// With no horizontal key, x velocity is pulled toward zero by the same step. Both
			// checks run, so 0.05 with a 0.1 step goes to -0.05 and back to 0.05.
			if(rigidbody.velocity.x > 0){
				rigidbody.velocity -= new Vector3(accelerationRate * Time.deltaTime, 0, 0);
			}
			
			if(rigidbody.velocity.x < 0){
				rigidbody.velocity += new Vector3(accelerationRate * Time.deltaTime, 0, 0);
			}
			
		}
		
		if(Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W)){
			rigidbody.velocity += new Vector3(0, accelerationRate * Time.deltaTime, 0);
			
			
		}
		
		else if(Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S)){
			rigidbody.velocity += new Vector3(0, -accelerationRate * Time.deltaTime, 0);
			
			
		}
		
		Debug.Log("velocity is " + rigidbody.velocity);
		
	}

	void OnTriggerEnter(Collider c){
		if(c.transform.tag == "Finish"){
			timer.HitFinish();
			
		}
	}
}
