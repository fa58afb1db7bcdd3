/*
 * Handles what a match head touches and passes fire on only while isLit is set. Finish or wick
 * targets get Ignite and have their tag reported upward to FlamePassed. Unlit matches and
 * wanderers are lit, and obstacle or water tags send Extinguish upward.
 */
using UnityEngine;

public class MatchHead : MonoBehaviour {
	
	public bool isLit;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider c){
		
		if(isLit){
			
			if(c.transform.tag == "Finish" || c.transform.tag == "level10wick"){
				
				c.SendMessage("Ignite", SendMessageOptions.DontRequireReceiver);
				
				SendMessageUpwards("FlamePassed", c.transform.tag, SendMessageOptions.DontRequireReceiver);
				
			}
			
			
		}
		
		if(isLit && c.transform.tag == "Match"){
			
			// The Match-tagged collider is a child, so the Match component is looked up on its
			// parent.
			Match matchToBeLit = c.transform.parent.gameObject.GetComponent<Match>();
			
			if(!matchToBeLit.isLit){
				
				matchToBeLit.LightMatch();
				
				SendMessageUpwards("FlamePassed", c.transform.tag, SendMessageOptions.DontRequireReceiver);
			
			}
			
			
		}
		
		
		
		
		if(isLit && c.transform.tag == "obstacle"){
			
			SendMessageUpwards("Extinguish", c.transform.tag, SendMessageOptions.DontRequireReceiver);
		}
		
		
		
		if(isLit && c.transform.tag == "water"){
			
			SendMessageUpwards("Extinguish", c.transform.tag, SendMessageOptions.DontRequireReceiver);
			
		}
		
		if(isLit && c.transform.tag == "wanderer"){
			
			Wanderer theWanderer = c.transform.gameObject.GetComponent<Wanderer>();
			
			if(!theWanderer.isLit){
				
				theWanderer.LightMatch();
			
			}
			
			
		}
		
		
	}
}
