using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the second level. Space lights the match and lets it be carried, and the prompt shows after
/// ten idle seconds. LevelComplete plays levelDone once, hides yourThing and starts theLevel's
/// animation.
/// </summary>
public class Level2 : MonoBehaviour {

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
			// canCarry is set only when this press lights the match, so a match that is already
			// lit keeps its current value.
			if(!match.isLit){
				match.LightMatch();
				match.canCarry = true;
			}
			spaceText.SetActive (false);
		}
		if(!levelStarted && Time.time - startTime > 10f){
			spaceText.SetActive(true);
		}
		// Once levelDone stops playing, the wick goes out and the camera fades, and level3 loads
		// one second later.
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
		Application.LoadLevel("level3");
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
