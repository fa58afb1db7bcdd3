using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the sixth level. Space lights the match and makes it carriable, and the prompt appears if
/// ten seconds pass first. LevelComplete plays levelDone once, hides yourThing and starts
/// theLevel's animation.
/// </summary>
public class Level6 : MonoBehaviour {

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
			// A match that is already lit is left alone, including its canCarry value.
			if(!match.isLit){
				match.LightMatch();
				match.canCarry = true;
			}
			spaceText.SetActive (false);
		}
		if(!levelStarted && Time.time - startTime > 10f){
			spaceText.SetActive(true);
		}
		// Waits for the non-looping levelDone clip to end, then puts out the wick, fades the
		// camera, and loads level7 a second later.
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
		Application.LoadLevel("level7");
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
