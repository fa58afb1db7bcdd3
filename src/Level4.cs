using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the fourth level. Space lights the match and lets it be carried, and a prompt appears after
/// ten idle seconds. LevelComplete swaps in levelDone without looping, hides yourThing and plays
/// theLevel's animation.
/// </summary>
public class Level4 : MonoBehaviour {

	private bool levelStarted = false, levelComplete = false;
	public GameObject yourThing, theLevel;
	public GameObject spaceText;
	private float startTime;
	public Match match;
	public Wick wick;
	public AudioClip levelDone;

	// Use this for initialization
	void Start () {
		spaceText.SetActive (false);
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// levelStarted blocks later presses, so the match is lit by Space at most once per level.
		if (!levelStarted && Input.GetKeyDown (KeyCode.Space)) {
			levelStarted = true;
			if(!match.isLit){
				match.LightMatch();
				match.canCarry = true;
			}
			spaceText.SetActive (false);
		}
		if(!levelStarted && Time.time - startTime > 10f){
			spaceText.SetActive(true);
		}
		// After the levelDone clip ends, the wick goes out and the camera fades to opaque over one
		// second, and level5 loads once the wait ends.
		if (levelComplete && !audio.isPlaying) {
			levelComplete = false;
			wick.GoOut();
			iTween.CameraFadeTo(1f, 1f);
			StartCoroutine(LoadNextLevel());
		}
	}

	public void RemoveEgo(){
		yourThing.SetActive (false);
	}
	
	public void Explode(){
		theLevel.animation.Play ();
	}
	
	public void DoneIntro(){

	}
	
	IEnumerator LoadNextLevel(){
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("level5");
	}
	
	public void LevelComplete(){
		levelComplete = true;
		audio.Stop ();
		audio.clip = levelDone;
		audio.loop = false;
		audio.Play ();
		RemoveEgo();
		Explode ();
	}
}
