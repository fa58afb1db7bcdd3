/*
 * Engine stand-in (not the engine): the scene, the fixed-step frame loop and its input, time and log.
 * The host registers a builder for each scene name, loads one and calls Frame for each frame.
 * Colliders are axis-aligned boxes of their size around their object's position.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Application {

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wakeTime;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		private static List<Routine> routines = new List<Routine>();
		private static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		private static string levelToLoad;
		private static int frameCount;
		private static bool mouseWasDown;
		private static Collider mouseTarget;

		public static void AddLevel(string name, Action build){
			levels[name] = build;
		}

		// Replaces the scene at the end of the frame.
		public static void LoadLevel(string name){
			levelToLoad = name;
		}

		public static void Frame(){
			frameCount++;
			Time.time = frameCount * Time.deltaTime;
			// A scene that the host loads between frames takes this frame, so the old scene runs no more.
			if(levelToLoad != null){
				Load();
				return;
			}

			foreach(MonoBehaviour b in Behaviours()){
				if(!b.started && Runs(b)){
					b.started = true;
					GameObject.Invoke(b, "Start", null);
				}
			}
			foreach(Rigidbody r in Object.FindObjectsOfType<Rigidbody>())
				r.transform.position += r.velocity * Time.deltaTime;
			Triggers();
			Mouse();
			foreach(MonoBehaviour b in Behaviours()){
				if(b.started && Runs(b)) GameObject.Invoke(b, "Update", null);
			}
			foreach(Routine r in routines.ToArray()){
				if(!r.owner || !r.owner.gameObject) routines.Remove(r);
				else if(Time.time >= r.wakeTime) Resume(r);
			}
			Input.EndFrame();

			foreach(Object o in doomed.ToArray()) Remove(o);
			doomed.Clear();
			if(levelToLoad != null) Load();
		}

		internal static void Resume(Routine r){
			routines.Remove(r);
			if(!r.body.MoveNext()) return;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wakeTime = Time.time + (wait == null ? 0 : wait.seconds);
			routines.Add(r);
		}

		private static bool Runs(MonoBehaviour b){
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		private static List<MonoBehaviour> Behaviours(){
			return new List<MonoBehaviour>(Object.FindObjectsOfType<MonoBehaviour>());
		}

		// OnTriggerEnter to both objects when two boxes begin to overlap.
		private static void Triggers(){
			Collider[] colliders = Object.FindObjectsOfType<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < colliders.Length; i++){
				for(int j = i + 1; j < colliders.Length; j++){
					Collider a = colliders[i], b = colliders[j];
					if(!Overlap(a, b)) continue;
					now.Add((a, b));
					if(touching.Contains((a, b)) || touching.Contains((b, a))) continue;
					a.gameObject.Deliver("OnTriggerEnter", b);
					b.gameObject.Deliver("OnTriggerEnter", a);
				}
			}
			touching = now;
		}

		private static bool Overlap(Collider a, Collider b){
			Vector3 d = a.transform.position - b.transform.position;
			Vector3 s = (a.size + b.size) * 0.5f;
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}

		// OnMouseDown, OnMouseDrag and OnMouseUp on the collider under the pointer.
		private static void Mouse(){
			if(Input.mouseDown && !mouseWasDown){
				mouseTarget = null;
				Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				foreach(Collider c in Object.FindObjectsOfType<Collider>()){
					Vector3 d = c.transform.position - p;
					if(Math.Abs(d.x) < c.size.x * 0.5f && Math.Abs(d.y) < c.size.y * 0.5f){
						mouseTarget = c;
						c.gameObject.Deliver("OnMouseDown", null);
						break;
					}
				}
			}
			else if(Input.mouseDown && mouseTarget){
				mouseTarget.gameObject.Deliver("OnMouseDrag", null);
			}
			else if(!Input.mouseDown && mouseWasDown && mouseTarget){
				mouseTarget.gameObject.Deliver("OnMouseUp", null);
				mouseTarget = null;
			}
			mouseWasDown = Input.mouseDown;
		}

		// A destroyed object takes its components and children with it.
		private static void Remove(Object o){
			if(o is Component c){
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = (GameObject)o;
			foreach(Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
			go.transform.parent = null;
			go.destroyed = true;
			foreach(Component part in go.components) part.destroyed = true;
			objects.Remove(go);
		}

		private static void Load(){
			string name = levelToLoad;
			levelToLoad = null;
			foreach(GameObject go in objects.ToArray()) Remove(go);
			routines.Clear();
			touching.Clear();
			mouseTarget = null;
			levels[name]();
			foreach(MonoBehaviour b in Behaviours()) GameObject.Invoke(b, "Awake", null);
		}
	}

	public static class Time {
		public static float deltaTime = 0.02f;
		public static float time;
	}

	public enum KeyCode { Space, RightArrow, LeftArrow, UpArrow, DownArrow, A, D, W, S }

	public static class Input {

		private static HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static bool mouseDown;

		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key){
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key){
			return pressed.Contains(key);
		}

		// Host input: a key going down counts as pressed until the end of that frame.
		public static void SetKey(KeyCode key, bool down){
			if(down && held.Add(key)) pressed.Add(key);
			if(!down) held.Remove(key);
		}

		public static void SetMouse(Vector3 screenPosition, bool down){
			mousePosition = screenPosition;
			mouseDown = down;
		}

		internal static void EndFrame(){
			pressed.Clear();
		}
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}
}
