/*
 * iTween replacement (not the plug-in): a small working stand-in for the outside tweening plug-in,
 * with only what src/ calls. Each tween is a component on its target that runs on the engine's
 * frames and ends with its object; the camera fade is a black overlay object, "CameraFade", whose
 * renderer's alpha is the fade.
 */
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { linear }

	private static GameObject cameraFade;

	private float from, to, time, startTime;
	private string onupdate, oncomplete;
	private bool isFade;

	public static Hashtable Hash(params object[] args){
		Hashtable hash = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	// Adds the scene's overlay once; it starts opaque.
	public static void CameraFadeAdd(){
		if(cameraFade) return;
		cameraFade = new GameObject("CameraFade");
		cameraFade.AddComponent<Renderer>().material.color = new Color(0, 0, 0, 1);
	}

	// A fade already on its way to the same amount goes on as it is.
	public static void CameraFadeTo(float amount, float time){
		iTween fade = cameraFade.GetComponent<iTween>();
		if(fade && fade.to == amount) return;
		if(!fade){
			fade = cameraFade.AddComponent<iTween>();
			fade.isFade = true;
		}
		fade.Begin(cameraFade.GetComponent<Renderer>().material.color.a, amount, time);
	}

	public static void ValueTo(GameObject target, Hashtable args){
		iTween tween = target.AddComponent<iTween>();
		tween.onupdate = (string)args["onupdate"];
		tween.oncomplete = (string)args["oncomplete"];
		tween.Begin((float)args["from"], (float)args["to"], (float)args["time"]);
	}

	// Puts the target at that fraction of the path's length, from the first node to the last.
	public static void PutOnPath(GameObject target, Transform[] path, float percent){
		float length = 0;
		for(int i = 1; i < path.Length; i++)
			length += (path[i].position - path[i - 1].position).magnitude;
		float left = Mathf.Clamp01(percent) * length;
		for(int i = 1; i < path.Length; i++){
			Vector3 step = path[i].position - path[i - 1].position;
			if(left <= step.magnitude || i == path.Length - 1){
				float part = step.magnitude > 0 ? Mathf.Clamp01(left / step.magnitude) : 0;
				target.transform.position = path[i - 1].position + step * part;
				return;
			}
			left -= step.magnitude;
		}
	}

	// An editor gizmo; nothing is drawn here.
	public static void DrawPath(Transform[] path, Color color){
	}

	private void Begin(float from, float to, float time){
		this.from = from;
		this.to = to;
		this.time = time;
		startTime = Time.time;
	}

	void Update(){
		float t = time > 0 ? Mathf.Clamp01((Time.time - startTime) / time) : 1;
		float value = from + (to - from) * t;
		if(isFade){
			Renderer overlay = GetComponent<Renderer>();
			Color c = overlay.material.color;
			overlay.material.color = new Color(c.r, c.g, c.b, value);
			return;
		}
		gameObject.SendMessage(onupdate, value, SendMessageOptions.DontRequireReceiver);
		if(t >= 1){
			Destroy(this);
			gameObject.SendMessage(oncomplete, null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
