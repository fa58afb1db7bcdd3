/*
 * Engine stand-in (not the engine): the engine's object model as far as src/ and the example use it.
 * Objects, components, a transform whose children ride on its world position (no parent rotation or
 * scale), and SendMessage by reflection on the object's MonoBehaviours.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {

		private string objectName;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static implicit operator bool(Object o){
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static void Destroy(Object o){
			Application.doomed.Add(o);
		}

		// Active objects of type T, or the components of type T on active objects.
		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> found = new List<T>();
			foreach(GameObject go in Application.objects.ToArray()){
				if(!go.activeInHierarchy) continue;
				if(go is T t) found.Add(t);
				foreach(Component c in go.components)
					if(c is T tc) found.Add(tc);
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public Transform transform;
		internal bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Application.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Animation animation {
			get { return GetComponent<Animation>(); }
		}

		/// <summary>
		/// Only sets the flag. Unity's SetActive also sends OnEnable or OnDisable to the object's
		/// behaviours, which this stub never does.
		/// </summary>
		public void SetActive(bool value){
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component c in components)
				if(c is T t && !c.destroyed) return t;
			return null;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// No message is sent to the new component. Unity calls Awake on an added MonoBehaviour at
		/// once when its object is active, while this stub calls Awake only when a scene loads.
		/// </summary>
		public Component AddComponent(Type type){
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName){
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options){
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options){
			if(!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
		}

		// Calls the method on each MonoBehaviour that has it, with the value when it takes one.
		internal bool Deliver(string methodName, object value){
			bool received = false;
			foreach(Component c in components.ToArray()){
				if(c is MonoBehaviour b && !b.destroyed)
					received |= Invoke(b, methodName, value);
			}
			return received;
		}

		internal static bool Invoke(MonoBehaviour b, string methodName, object value){
			MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m == null) return false;
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}

		/// <summary>
		/// Compares whole names only, while Unity's Find also reads a name containing / as a path
		/// down the hierarchy.
		/// </summary>
		public static GameObject Find(string name){
			foreach(GameObject go in FindObjectsOfType<GameObject>())
				if(go.name == name) return go;
			return null;
		}

		/// <summary>
		/// Any tag is accepted here, while Unity throws a UnityException for a tag that is not
		/// defined in its tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag){
			List<GameObject> found = new List<GameObject>();
			foreach(GameObject go in FindObjectsOfType<GameObject>())
				if(go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, SendMessageOptions options){
			gameObject.SendMessage(methodName, null, options);
		}

		// This object first, then each parent in turn.
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options){
			bool received = false;
			for(Transform t = transform; t != null; t = t.parent)
				received |= t.gameObject.Deliver(methodName, value);
			if(!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessageUpwards " + methodName + " has no receiver on " + name);
		}
	}

	public class Transform : Component {

		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		private Vector3 localPosition;

		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		// Setting the parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				if(parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if(value != null) value.children.Add(this);
				position = p;
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		internal bool started;

		// Runs the routine to its first yield now; the frame loop resumes it after Update.
		public void StartCoroutine(IEnumerator routine){
			Application.Resume(new Application.Routine { owner = this, body = routine });
		}
	}
}
