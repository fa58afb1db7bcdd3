/*
 * Runs the final level, which has ten wicks. Each WickLit call counts one, and the tenth calls
 * LevelComplete, which also reports to the Main component and plays levelDone once. When that clip
 * ends, all ten wicks go out and the game returns to level1.
 */
using UnityEngine;
using System.Collections;

public class Level10 : MonoBehaviour {

	private bool levelStarted = false, levelComplete = false;
	public GameObject yourThing, theLevel;
	public GameObject spaceText;
	private float startTime;
	public Match match;
	private Wick[] wicks;
	public int wicksLit;
	public AudioClip levelDone;
	private Main main;

	// Use this for initialization
	void Start () {
		main = GameObject.Find ("Main").GetComponent<Main> ();
		spaceText.SetActive (false);
		startTime = Time.time;
		wicksLit = 0;
		wicks = new Wick[10];
		// Expects at least ten objects tagged level10wick, each with a Wick component, or the loop
		// indexes past the array.
		GameObject[] wickGos = GameObject.FindGameObjectsWithTag ("level10wick");
		for (int i = 0; i < 10; i++) {
			GameObject wGo = wickGos[i];
			wicks[i] = wGo.GetComponent<Wick>();
		}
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
		if (levelComplete && !audio.isPlaying) {
			levelComplete = false;
			for(int i=0; i<10; i++){
				Wick wick = wicks[i];
				wick.GoOut ();
			}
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
	
	/// <summary>
	/// The fade starts here after a three-second wait, and level1 loads one second after the fade
	/// begins.
	/// </summary>
	IEnumerator LoadNextLevel(){
		yield return new WaitForSeconds(3f);
		iTween.CameraFadeTo(1f, 1f);
		yield return new WaitForSeconds (1f);
		Application.LoadLevel("level1");
	}
	
	public void LevelComplete(){
		main.LevelComplete ();
		levelComplete = true;
		audio.Stop ();
		audio.clip = levelDone;
		audio.loop = false;
		audio.Play ();
		RemoveEgo();
		Explode ();
	}

	public void WickLit(){
		wicksLit++;
		if (wicksLit >= 10) {
			LevelComplete();
		}
	}
}
