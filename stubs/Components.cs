/*
 * Engine stand-in (not the engine): the components the scripts use, as plain state. Nothing is
 * drawn or heard; an audio clip is a silent placeholder of a set length.
 */
namespace UnityEngine {

	// Looks down the z axis; one world unit is 100 pixels, the camera's point at (400, 300).
	public class Camera : Behaviour {

		public static Camera main {
			get {
				foreach(GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if(go.GetComponent<Camera>()) return go.GetComponent<Camera>();
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position){
			Vector3 d = position - transform.position;
			return new Vector3(d.x * 100f + 400f, d.y * 100f + 300f, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position){
			return transform.position + new Vector3((position.x - 400f) / 100f, (position.y - 300f) / 100f, position.z);
		}
	}

	public class AudioClip : Object {
		public float length;
		public AudioClip(string name, float length){
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour {

		public AudioClip clip;
		public bool loop;
		private bool playing;
		private float playTime;

		public bool isPlaying {
			get { return playing && clip != null && (loop || Time.time - playTime < clip.length); }
		}

		public void Play(){
			playing = true;
			playTime = Time.time;
		}

		public void Stop(){
			playing = false;
		}
	}

	public class Animation : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play(){
			isPlaying = true;
		}
	}

	public class Light : Behaviour {
		public float range = 10f;
	}

	public class ParticleSystem : Component {

		public bool enableEmission = true;
		public float emissionRate = 10f;
		public float startLifetime = 5f;
		public float startSize = 1f;
		public Color startColor = new Color(1, 1, 1, 1);
		public int particleCount;

		public void Emit(int count){
			particleCount += count;
		}
	}

	public class GUIText : Behaviour {
	}

	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class Material : Object {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component {
		public Material material = new Material();
	}
}
