using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the eighth level. Space lights the match and allows carrying it, and the prompt appears
/// after ten seconds without a press. LevelComplete plays levelDone once, hides yourThing and
/// starts theLevel's animation.
/// </summary>
public class Level8 : MonoBehaviour {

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
		if(!levelStarted && Time.time - startTime > 10f){
			spaceText.SetActive(true);
		}
		// The exit waits until the levelDone clip set by LevelComplete stops playing, then the
		// wick goes out and the camera fades.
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
		// Loads level9 one second after the fade starts, which matches the fade's one-second
		// duration.
		Application.LoadLevel("level9");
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
