/*
 * A match that, once lit, travels along a path by itself and goes out at the end. LightMatch adds
 * a flame to Main's count and starts a two-second linear tween from 0 to 1. Each tween step stores
 * the fraction through UpdatePath, and Update places the object at that fraction of movePath. The
 * completion callback DonePath calls Extinguish, which removes the flame from the count and
 * destroys the object. Touching an unlit match lights it, and touching water puts this one out.
 */
using UnityEngine;

public class Wanderer : MonoBehaviour {
	
	
	public Main main;
	
	public GameObject matchHead;
	MatchHead matchHeadScript;
	public GameObject matchStick;
	
	public Transform matchBottom;
	
	public Light flameLight;
	public ParticleSystem flame;
	public bool isLit;
	
	private float litTime;
	public float litTimeRemaining = 10f;
	
	private float burnSpeed;
	
	public GUIText guiText;
	
	private bool isHeld = false;
	
	private Vector3 screenPoint;
	private Vector3 offset;
	
	public bool allowMovement = false;
	public float accelerationRate = 5f;
	
	public bool canCarry = true;
	
	private Vector3 delta;
	private Vector3 lastPosition;
	public float flameShakeThreshold = 0.2f;
	
	private float originalFlameLifetime;
	private float originalFlameSize;
	private float originalFlameEmitRate;
	private float originalFlameLightRange;
	private Color originalFlameColor;
	
	private Color extinguishColor;
	
	public AudioClip strikeSound;
	
	public ParticleSystem stars;
	
	public Transform[] movePath;
	
	public float percentage = 0f;
	
	public Match target;
	
	// Use this for initialization
	void Start () {
		
		originalFlameLifetime = flame.startLifetime;
		originalFlameSize = flame.startSize;
		originalFlameEmitRate = flame.emissionRate;
		originalFlameLightRange = flameLight.range;
		originalFlameColor = flame.startColor;
		
		extinguishColor = new Color(.1f,.1f,.1f,.1f);
		
		matchHeadScript = matchHead.GetComponent<MatchHead>();
		
		isHeld = false;
		isLit = false;
		flame.enableEmission = false;
		
		lastPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isLit){
			
			iTween.PutOnPath(gameObject, movePath, percentage);
		}
		
		
	}
	
	void UpdatePath(float newValue){
		percentage = newValue;
	}
	
	void DoPath(){
		// Reset so the first frame after lighting starts at the beginning of the path.
		percentage = 0f;
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 2f, "easetype", iTween.EaseType.linear, 
			"onupdate", "UpdatePath", "oncomplete", "DonePath"));
			
	}
	
	/// <summary>
	/// Draws movePath in the editor so the route is visible while placing points.
	/// </summary>
	void OnDrawGizmos(){
		iTween.DrawPath(movePath, Color.yellow);
	}
	
	public void LightMatch(){
		main.FlameAdded();
		isLit = true;
		flame.enableEmission = true;
		litTime = Time.time;
		
		audio.clip = strikeSound;
		audio.Play();
		
		stars.enableEmission = false;
		
		matchHeadScript.isLit = true;
		
		flameLight.enabled = true;
		
		DoPath();
	}
	
	void DonePath(){
		Extinguish();
	}
	
	void Extinguish(){
		
		Debug.Log("extinguish");
		
		isLit = false;
		flame.enableEmission = false;
		
		matchHeadScript.isLit = false;
		
		main.FlameOut();
		
		Destroy(gameObject);
		
	}
	
	void OnTriggerEnter(Collider c){
		
		if(isLit && c.transform.tag == "Match"){
			
			Debug.Log("hit " + c.transform.name +" at " + Time.time);
			
			// The Match-tagged collider carries the MatchHead, while LightMatch is sent to its
			// parent object.
			MatchHead otherMatchHead = c.gameObject.GetComponent<MatchHead>();
			
			if(!otherMatchHead.isLit){
				Debug.Log("gonna light it");
				
				c.transform.parent.gameObject.SendMessage("LightMatch", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		
		
		if(isLit && c.transform.tag == "water"){
			
			Extinguish();
			
		}
	}
}
