/*
 * Drives one match that can be dragged with the mouse or pushed with keys. Once lit it burns for
 * ten seconds by default while its head sinks toward the bottom marker, and moving it too fast
 * dims or kills the flame. Lighting adds a flame to Main's count, and Extinguish removes it and
 * destroys the match. MatchHead's triggers call FlamePassed and Extinguish here.
 */
using UnityEngine;

public class Match : MonoBehaviour {
	
	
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
	
	// Use this for initialization
	void Start () {
		
		// Baseline particle and light values, kept so the shake bands below can scale from them
		// and restore them.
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
		
		float distance = matchHead.transform.position.y - matchBottom.position.y;
		
		float maxTime = 10f;
		
		// The head moves down this many units per second, covering the head-to-bottom gap in ten
		// seconds; a gap of 2 gives 0.2 per second.
		burnSpeed = distance/maxTime;
		
		
		lastPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(allowMovement){
			
			
			if( Input.GetKey(KeyCode.RightArrow)  || Input.GetKey(KeyCode.D)){
				rigidbody.velocity += new Vector3(accelerationRate * Time.deltaTime, 0, 0);
			}
			
			else if( Input.GetKey(KeyCode.LeftArrow)  || Input.GetKey(KeyCode.A)){
				rigidbody.velocity += new Vector3(-accelerationRate * Time.deltaTime, 0, 0);
				
			}
		}
		
		if(isLit){
			lightFlicker();
			
			litTimeRemaining -= Time.deltaTime;
			
			matchHead.transform.position -= new Vector3(0, burnSpeed*Time.deltaTime, 0);
			
			// Clamped at zero before going out so the remaining time is never left negative.
			if(litTimeRemaining <= 0f){
				litTimeRemaining = 0;
				Extinguish();
			}
		}
		else{
			flameLight.range = 0;
			flameLight.enabled = false;
		}
		
		
		
		delta = transform.position - lastPosition;
		
		// With flameShakeThreshold 0.2, a lit match that moves more than 0.2 on x or y in one
		// frame goes out. Above 0.15 the flame is set to half, above 0.1 to a quarter and above
		// 0.05 to a tenth, with the colour moved toward the dark extinguish colour. These bands
		// are checked whether or not the match is lit.
		if(isLit && (Mathf.Abs(delta.x) > flameShakeThreshold || Mathf.Abs(delta.y) > flameShakeThreshold)){
			Extinguish();
		}
		else if( Mathf.Abs(delta.x) > flameShakeThreshold*.75f || Mathf.Abs(delta.y) > flameShakeThreshold*.75f){
				flame.startLifetime = originalFlameLifetime*.5f;
				flame.startSize = originalFlameSize*.5f; 
				flame.emissionRate = originalFlameEmitRate*.5f;
				
				flame.startColor = Color.Lerp(originalFlameColor, extinguishColor, .75f);
				
				flameLight.range = originalFlameLightRange*.5f;
				
			}
		
		else if( Mathf.Abs(delta.x) > flameShakeThreshold*.5f || Mathf.Abs(delta.y) > flameShakeThreshold*.5f){
				flame.startLifetime = originalFlameLifetime*.25f;
				flame.startSize = originalFlameSize*.25f; 
				flame.emissionRate = originalFlameEmitRate*.25f;
				
				flame.startColor = Color.Lerp(originalFlameColor, extinguishColor, .5f);
				
				flameLight.range = originalFlameLightRange*.25f;
			}
		
		else if( Mathf.Abs(delta.x) > flameShakeThreshold*.25f || Mathf.Abs(delta.y) > flameShakeThreshold*.25f){
				flame.startLifetime = originalFlameLifetime*.1f;
				flame.startSize = originalFlameSize*.1f; 
				flame.emissionRate = originalFlameEmitRate*.1f;
				
				flame.startColor = Color.Lerp(originalFlameColor, extinguishColor, .25f);
				
				flameLight.range = originalFlameLightRange*.1f;
				
		}
		
		else{
			
			flame.startLifetime = originalFlameLifetime;
			flame.startSize = originalFlameSize; 
			flame.startColor = originalFlameColor;
			flame.emissionRate = originalFlameEmitRate;
			lightFlicker();
		}
		
		lastPosition = transform.position;
	
		
	}
	
	
	/// <summary>
	/// PingPong over 0.5 seconds gives 0..0.5, which is scaled to 0..1 and then to 0.5..1, so the
	/// range swings between half and full; at time 0.25 the factor is 0.75.
	/// </summary>
	void lightFlicker(){
			
			float pingPongDuration = .5f;
			
			float flickNumber = Mathf.PingPong(Time.time, pingPongDuration);
			
			flickNumber /= pingPongDuration;
			flickNumber *= 0.5f;
			flickNumber += 0.5f;
			
			flameLight.range = originalFlameLightRange * flickNumber;
			
		}
	
	public void LightMatch(){
		Debug.Log("lightmatch");
		
		main.FlameAdded();
		isLit = true;
		flame.enableEmission = true;
		litTime = Time.time;
		
		audio.clip = strikeSound;
		audio.Play();
		
		stars.enableEmission = false;
		
		matchHeadScript.isLit = true;
		
		flameLight.enabled = true;
		
		canCarry = true;
		
		
	
	}
	
	void tweenOnUpdateCallBack(float newValue){
		
		Debug.Log("new value is " + newValue);
		flameLight.range = newValue;
		
	}
	
	void Extinguish(){
		
		isLit = false;
		flame.enableEmission = false;
		
		matchHeadScript.isLit = false;
		
		// If this was the last flame, Main may declare the level lost here, before the object is
		// destroyed.
		main.FlameOut();
		
		Destroy(gameObject);
		
	}
	
	
	void OnMouseDown(){
		isHeld = true;
		
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		
		// Offset between the match and the cursor, projected at the match's screen depth, so
		// dragging keeps the grab point instead of snapping the centre to the cursor.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
	}
	
	void OnMouseUp(){
		isHeld = false;
		
		Debug.Log("released " + Time.time);
		
	}
	
	void OnMouseDrag(){
		
		if(canCarry){
			Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
			transform.position = curPosition;
			
		}
	}
	
	public void FlamePassed(string flamePassedTo){
		
		// The tag comes from MatchHead. A match that reaches the finish completes the level and is
		// removed without going through Extinguish, so FlameOut is not called.
		if(flamePassedTo == "Finish"){
			main.LevelComplete();
			Destroy(gameObject);
			
		}
		else if(flamePassedTo == "level10wick"){
			main.gameObject.SendMessage("WickLit");
		}
		
	}
	
	
	
}
