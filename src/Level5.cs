using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the fifth level. Space lights the match and allows carrying it, and the prompt shows after
/// ten seconds of waiting. LevelComplete plays levelDone once, hides yourThing and starts
/// theLevel's animation.
/// </summary>
public class Level5 : MonoBehaviour {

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
		// The prompt is timed from Start, and the Space press that sets levelStarted also hides it
		// again.
		if(!levelStarted && Time.time - startTime > 10f){
			spaceText.SetActive(true);
		}
		// When the levelDone clip finishes, the wick goes out and the camera fades, and level6
		// loads one second later.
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
		Application.LoadLevel("level6");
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
