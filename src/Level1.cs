/*
 * Runs the first level. Space lights the match once, and the prompt shows after ten seconds
 * without a press. LevelComplete starts a one-shot clip, hides yourThing and plays theLevel's
 * animation.
 */
using UnityEngine;
using System.Collections;

public class Level1 : MonoBehaviour {

	private bool levelStarted = false, levelComplete = false;
	public GameObject yourThing, theLevel;
	public GameObject spaceText;
	private float startTime;
	public Match match;
	public Wick wick;
	public AudioClip introMusic;

	// Use this for initialization
	void Start () {
		spaceText.SetActive (false);
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if (!levelStarted && Input.GetKeyDown (KeyCode.Space)) {
			levelStarted = true;
			if(!match.isLit)
				match.LightMatch();
			spaceText.SetActive (false);
		}
		if(!levelStarted && Time.time - startTime > 10f){
			spaceText.SetActive(true);
		}
		// Waits for the non-looping clip from LevelComplete to end, then puts out the wick and
		// fades the camera, and level2 loads one second later.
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
		Application.LoadLevel("level2");
	}

	public void LevelComplete(){
		levelComplete = true;
		audio.Stop ();
		audio.clip = introMusic;
		audio.loop = false;
		audio.Play ();
		RemoveEgo();
		Explode ();
	}
}
