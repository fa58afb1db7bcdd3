using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the third level with one wick. Space lights the match and makes it carriable, and the
/// prompt appears after ten seconds without a press. LevelComplete plays levelDone once, hides
/// yourThing and plays theLevel's animation.
/// </summary>
public class Level3 : MonoBehaviour {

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
		if (!levelStarted && Input.GetKeyDown (KeyCode.Space)) {
			levelStarted = true;
			if(!match.isLit){
				match.LightMatch();
				match.canCarry = true;
			}
			spaceText.SetActive (false);
		}
		// levelStarted stays false until Space is pressed, so this check keeps showing the prompt
		// until then.
		if(!levelStarted && Time.time - startTime > 10f){
			spaceText.SetActive(true);
		}
		// Waits until the non-looping levelDone clip ends, then puts out the wick, fades the
		// camera, and loads level4 a second later.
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
		Application.LoadLevel("level4");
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
