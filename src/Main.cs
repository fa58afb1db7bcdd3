/*
 * Counts lit flames and decides the outcome of the level. FlameAdded and FlameOut change the
 * count, and reaching zero or below is a loss: the camera fades out and the same scene reloads one
 * second later. LevelComplete turns on the win particles and forwards the call to the level
 * component on this object, picked by currentLevel. Awake adds the iTween fade overlay, and
 * LevelBegin in Start fades it away.
 */
using UnityEngine;

public class Main : MonoBehaviour {

	public int currentLevel = 1;
	
	private bool levelComplete = false;
	private bool levelLost = false;
	
	private float finishTime;
	private float loseTime;
	
	public int flameCount;
	
	public ParticleSystem winParticles;
	
	// Use this for initialization
	void Start () {
		LevelBegin();
		
	}
	
	void Awake(){
		iTween.CameraFadeAdd();
	}
	
	// Update is called once per frame
	void Update () {
	
		if(levelLost){
			if(Time.time > 1 + loseTime){
				// Scene names are built from the number, so level 3 reloads "level3".
				Application.LoadLevel("level"+currentLevel);
			}
		}
		
	}
	
	public void LevelComplete(){
		levelComplete = true;
		finishTime = Time.time;
		
		if(winParticles){
			winParticles.enableEmission = true;
		}
		
		if(currentLevel == 1){
			Level1 l1 = GetComponent<Level1>();
			l1.LevelComplete();
			
		} else if (currentLevel == 2){
			Level2 l2 = GetComponent<Level2>();
			l2.LevelComplete();
			
		} else if (currentLevel == 3){
			Level3 l3 = GetComponent<Level3>();
			l3.LevelComplete();
			
		} else if (currentLevel == 4){
			Level4 l4 = GetComponent<Level4>();
			l4.LevelComplete();
			
		} else if (currentLevel == 5){
			Level5 l5 = GetComponent<Level5>();
			l5.LevelComplete();
		}else if (currentLevel == 6){
			Level6 l6 = GetComponent<Level6>();
			l6.LevelComplete();
			
		}else if (currentLevel == 7){
			Level7 l7 = GetComponent<Level7>();
			l7.LevelComplete();
			
		}else if (currentLevel == 8){
			Level8 l8 = GetComponent<Level8>();
			l8.LevelComplete();
			
		}else if (currentLevel == 9){
			Level9 l9 = GetComponent<Level9>();
			l9.LevelComplete();
			
		}else if (currentLevel == 10){
			Debug.Log("complete level 10");
		}
		
	}
	
	public void LevelLost(){
		
		// A loss after completion is ignored, so a flame going out during the win sequence does
		// not reload the scene.
		if(!levelComplete){
			Debug.Log("level lost");
			levelLost = true;
			loseTime = Time.time;
			iTween.CameraFadeTo(1,1);
		}
	}
	
	public void FlameAdded(){
		flameCount++;
	}
	
	public void FlameOut(){
		flameCount--;
		
		if(flameCount <= 0){
			LevelLost();
		}
	}
	
	public void LevelBegin(){
		
		if(winParticles){
			winParticles.enableEmission = false;
		}
		
		iTween.CameraFadeTo(0,1);
		
	}
}
