/*
 * Runs the start and end of one level. Pressing Space lights the match and hides the hint, and the
 * hint appears after ten idle seconds. LevelComplete plays the finishing clip, hides yourThing and
 * plays the level animation. Once the clip ends, the wick goes out, the camera fades and the next
 * scene loads a second later.
 */
using UnityEngine;
using System.Collections;

public class Level9 : MonoBehaviour {
	
	private bool levelStarted;
	private bool levelComplete;
	public GameObject yourThing;
	public GameObject theLevel;
	public GameObject spaceText;
	
	private float startTime;
	
	public Match match;
	public Wick wick;
	
	public AudioClip levelDone;
		
	// Use this for initialization
	void Start () {
		spaceText.SetActive(false);
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!levelStarted){
			
			if(Input.GetKeyDown(KeyCode.Space)){
				
				levelStarted = true;
				
				if(!match.isLit){
					match.LightMatch();
					match.canCarry = true;	
				}
				
				spaceText.SetActive(false);
				
			}
			
			if(!levelStarted && Time.time - startTime > 10){
				spaceText.SetActive(true);
			}
			
		}
		
		if(levelComplete){
			
			
			if(!audio.isPlaying){
				// Cleared first so the fade and scene load run only once.
				levelComplete = false;
				wick.GoOut();
				iTween.CameraFadeTo(1f, 1f);
				
				StartCoroutine(LoadNextLevel() );
			}
		}
	}
	
	public void RemoveEgo(){
		yourThing.SetActive(false);
	}
	
	public void Explode(){
		theLevel.animation.Play();
	}
	
	public void DoneIntro(){
			
	
	}
	
	IEnumerator LoadNextLevel(){
		yield return new WaitForSeconds(1);
		Application.LoadLevel("level10");
		
	}
	
	public void LevelComplete(){
		levelComplete = true;
		
		audio.Stop();
		audio.clip = levelDone;
		audio.loop = false;
		audio.Play();
		
		RemoveEgo();
		Explode();
		
	}
	
	
}
