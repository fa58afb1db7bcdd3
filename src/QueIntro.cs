/*
 * Gives its object a DoneIntro method that takes the call and does nothing.
 */
using UnityEngine;

public class QueIntro : MonoBehaviour {
	
	public void DoneIntro(){
			
	
	}
}
