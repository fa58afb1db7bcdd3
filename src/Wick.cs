/*
 * Keeps a wick dark until Ignite turns on its flame and light. It flickers while lit, and GoOut
 * switches to a burst from the extinguish emitter.
 */
using UnityEngine;

public class Wick : MonoBehaviour {

	public ParticleSystem flame;
	public ParticleSystem flameOut;
	public Light flameLight;
	
	private float origRange;
	// Use this for initialization
	void Start () {
		flameOut.enableEmission = false;
		flame.enableEmission = false;
		origRange = flameLight.range;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(flameLight.enabled){
			lightFlicker();
		}
	
	}
	
	public void Ignite(){
			flame.enableEmission = true;
			flameLight.enabled = true;
	}
	
	void lightFlicker(){
			
			// The range swings between half and full strength over a two-second cycle; at time 0.5
			// the factor is 0.75.
			float pingPongDuration = 1f;
			
			float flickNumber = Mathf.PingPong(Time.time, pingPongDuration);
			
			flickNumber /= pingPongDuration;
			flickNumber *= 0.5f;
			flickNumber += 0.5f;
			
			flameLight.range = origRange*flickNumber;
			
		}
		
	public void GoOut(){
		flame.enableEmission = false;
		flameOut.enableEmission = true;
		flameLight.enabled = false;
		
		flameOut.Emit(1024);
		
	}
}
