/*
 * The start: does the engine's part for the scripts in src/. It builds each scene's objects, wires
 * their public fields as the engine's scene would, loads the scene named by the first argument
 * (default level1) and feeds the input read from standard input, one command a line:
 * wait S, press KEY, hold KEY S, drag X1 Y1 X2 Y2 S (world points), look.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class Program {

	public static void Main(string[] args){
		for(int n = 1; n <= 10; n++){
			// A fresh copy for each pass, because a for loop has one variable n shared by all its
			// passes, so lambdas capturing n would all see 11 when a scene is built later.
			int level = n;
			Application.AddLevel("level" + level, () => LevelScene(level));
		}
		Application.AddLevel("player", PlayerScene);
		// LoadLevel only records the name. The Frame after it builds the scene, calls Awake on
		// every behaviour and returns before Start or Update, so the scene exists before the first
		// command is read.
		Application.LoadLevel(args.Length > 0 ? args[0] : "level1");
		Application.Frame();

		string line;
		while((line = Console.ReadLine()) != null){
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(w.Length == 0) continue;
			KeyCode key = KeyCode.Space;
			bool isKey = w.Length > 1 && Enum.TryParse(w[1], true, out key);
			if(w[0] == "wait" && w.Length == 2) Run(Number(w[1]));
			else if(w[0] == "press" && isKey) Hold(key, Time.deltaTime);
			else if(w[0] == "hold" && isKey && w.Length == 3) Hold(key, Number(w[2]));
			else if(w[0] == "drag" && w.Length == 6)
				Drag(new Vector3(Number(w[1]), Number(w[2])), new Vector3(Number(w[3]), Number(w[4])), Number(w[5]));
			else if(w[0] == "look") Look();
			else Console.WriteLine("unknown command " + w[0]);
		}
	}

	/// <summary>
	/// Invariant culture, so 3.5 reads the same under any locale. A word that is not a number
	/// throws FormatException, which ends Main.
	/// </summary>
	static float Number(string text){
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static string Text(float value){
		return value.ToString("0.00", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Seconds to whole frames at the fixed step: 3.5 / 0.02 gives 175 and 0.1 gives 5. Press
	/// passes deltaTime itself, which gives exactly one frame.
	/// </summary>
	static int Frames(float seconds){
		return (int)Math.Round(seconds / Time.deltaTime);
	}

	static void Run(float seconds){
		for(int i = 0; i < Frames(seconds); i++) Application.Frame();
	}

	static void Hold(KeyCode key, float seconds){
		Input.SetKey(key, true);
		Run(seconds);
		Input.SetKey(key, false);
	}

	static void Drag(Vector3 from, Vector3 to, float seconds){
		// At least one step, so a zero-second drag still arrives. The first frame presses at from,
		// so OnMouseDown goes to the collider under the start point, and the last step lands
		// exactly on to. Example: drag 0 0 4 0 2 takes 100 steps of 0.04 units, or 4 pixels at the
		// camera's 100 pixels per unit.
		int frames = Math.Max(1, Frames(seconds));
		Input.SetMouse(Camera.main.WorldToScreenPoint(from), true);
		Application.Frame();
		for(int i = 1; i <= frames; i++){
			Input.SetMouse(Camera.main.WorldToScreenPoint(from + (to - from) * ((float)i / frames)), true);
			Application.Frame();
		}
		// Released where the drag ended; one more frame lets the loop deliver OnMouseUp.
		Input.SetMouse(Input.mousePosition, false);
		Application.Frame();
	}

	static void Look(){
		GameObject fade = GameObject.Find("CameraFade");
		// CameraFade is the overlay that the iTween class creates, and its renderer's alpha is
		// printed as the fade; none is printed when no such active object exists.
		Console.WriteLine("time " + Text(Time.time) + " fade " + (fade ? Text(fade.GetComponent<Renderer>().material.color.a) : "none"));
		foreach(GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>()){
			string text = go.name + " [" + go.tag + "] " + go.transform.position;
			Light light = go.GetComponent<Light>();
			if(light) text += " light " + (light.enabled ? "on " : "off ") + Text(light.range);
			ParticleSystem particles = go.GetComponent<ParticleSystem>();
			if(particles) text += " particles " + (particles.enableEmission ? "on" : "off") + " size " + Text(particles.startSize)
				+ " colour " + particles.startColor + " emitted " + particles.particleCount;
			AudioSource audio = go.GetComponent<AudioSource>();
			// In the stub, isPlaying is false without a clip, so clip is set whenever its name is
			// read here.
			if(audio) text += " audio " + (audio.isPlaying ? "playing " + audio.clip.name : "quiet");
			Animation animation = go.GetComponent<Animation>();
			if(animation) text += " animation " + (animation.isPlaying ? "playing" : "still");
			Renderer renderer = go.GetComponent<Renderer>();
			if(renderer) text += " colour " + renderer.material.color + " scale " + go.transform.localScale + " rotation " + go.transform.eulerAngles;
			Console.WriteLine(text);
		}
	}

	static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged"){
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = new Vector3(x, y);
		// Position is set before the parent, and the parent setter keeps the world position, so x
		// and y are always world coordinates.
		go.transform.parent = parent;
		return go;
	}

	static T Part<T>(string name, float x, float y, Transform parent) where T : Component {
		return Make(name, x, y, parent).AddComponent<T>();
	}

	// Sets the named public fields that the component has, as the scene's serialized values would.
	static void Wire(Component component, params object[] fields){
		// The fields come as name and value pairs. An odd last item is ignored, a name the script
		// lacks is skipped by ?., and a value of the wrong type makes SetValue throw
		// ArgumentException.
		for(int i = 0; i + 1 < fields.Length; i += 2)
			component.GetType().GetField((string)fields[i])?.SetValue(component, fields[i + 1]);
	}

	static void MakeCamera(){
		// Tagged MainCamera so that Camera.main finds it. At x and y zero, it maps world (0, 0) to
		// screen (400, 300) for Drag and the mouse code.
		GameObject camera = Make("Main Camera", 0, 0, null, "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
	}

	// A match or the wanderer: a head one unit up, the stick, the bottom one unit down, flame, stars and light.
	static GameObject Stick(string name, float x, float y, Type script, Main main){
		GameObject go = Make(name, x, y);
		go.AddComponent<AudioSource>();
		GameObject head = Make(name + " head", x, y + 1, go.transform, "Match");
		head.AddComponent<MatchHead>();
		// Every field is offered to the script, and the ones it lacks are skipped, so one builder
		// serves both Match and Wanderer.
		Wire(go.AddComponent(script), "main", main, "matchHead", head, "matchStick", Make(name + " stick", x, y, go.transform),
			"matchBottom", Make(name + " bottom", x, y - 1, go.transform).transform,
			"flame", Part<ParticleSystem>(name + " flame", x, y + 1.2f, go.transform),
			"stars", Part<ParticleSystem>(name + " stars", x, y + 1, go.transform),
			"flameLight", Part<Light>(name + " light", x, y + 1.2f, go.transform),
			"strikeSound", new AudioClip("strike", 0.5f));
		return go;
	}

	static Match MakeMatch(string name, float x, float y, Main main){
		GameObject go = Stick(name, x, y, typeof(Match), main);
		go.AddComponent<Collider>().size = new Vector3(0.4f, 1.6f, 1);
		go.AddComponent<Rigidbody>();
		Match match = go.GetComponent<Match>();
		// matchHead is read back from the script after Wire, so Match needs it as a public
		// GameObject field. The head gets its own 0.3 by 0.3 box one unit above the stick's 0.4 by
		// 1.6 box.
		match.matchHead.AddComponent<Collider>().size = new Vector3(0.3f, 0.3f, 1);
		match.canCarry = false;
		return match;
	}

	static Wick MakeWick(string name, float x, float y, string tag, Vector3 size){
		GameObject go = Make(name, x, y, null, tag);
		go.AddComponent<Collider>().size = size;
		Wick wick = go.AddComponent<Wick>();
		wick.flame = Part<ParticleSystem>(name + " flame", x, y + 0.5f, go.transform);
		wick.flameOut = Part<ParticleSystem>(name + " flameOut", x, y + 0.5f, go.transform);
		wick.flameLight = Part<Light>(name + " light", x, y + 0.5f, go.transform);
		wick.flameLight.enabled = false;
		return wick;
	}

	static Transform[] Path(string name, float x1, float y1, float x2, float y2){
		return new Transform[] { Make(name + " start", x1, y1).transform, Make(name + " end", x2, y2).transform };
	}

	static void LevelScene(int n){
		Console.WriteLine("scene level" + n);
		MakeCamera();
		GameObject mainObject = Make("Main", 0, 0);
		Main main = mainObject.AddComponent<Main>();
		main.currentLevel = n;
		main.winParticles = Part<ParticleSystem>("winParticles", 4, 2, null);
		mainObject.AddComponent<AudioSource>();
		GameObject theLevel = Make("theLevel", 0, 0);
		theLevel.AddComponent<Animation>();
		Make("Fade", 0, 0).AddComponent<Fade>();
		Match match = MakeMatch("match", 0, 0, main);
		AudioClip clip = new AudioClip(n == 1 ? "intro" : "levelDone", 2f);
		// The level script is looked up by name, Level1 to Level10, in Main's assembly; a missing
		// type gives null, and AddComponent then throws. Level 10 gets no single wick, because its
		// ten are made below.
		Wire(mainObject.AddComponent(typeof(Main).Assembly.GetType("Level" + n)), "yourThing", Make("yourThing", 0, -2),
			"theLevel", theLevel, "spaceText", Make("spaceText", 0, 4), "match", match,
			"wick", n < 10 ? MakeWick("wick", 4, 1, "Finish", new Vector3(1, 2, 1)) : null, "introMusic", clip, "levelDone", clip);

		if(n == 2) MakeMatch("match2", -3, 0, main);
		if(n == 3){
			GameObject water = Make("water", -3, -3, null, "water");
			water.AddComponent<Collider>();
			water.AddComponent<Water>().movePath = Path("water", -3, -3, 3, -3);
		}
		if(n == 4) Make("obstacle", 2, 3, null, "obstacle").AddComponent<Collider>();
		if(n == 5){
			GameObject wanderer = Stick("wanderer", -2, 3, typeof(Wanderer), main);
			wanderer.tag = "wanderer";
			wanderer.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 1);
			Wire(wanderer.GetComponent<Wanderer>(), "movePath", Path("wanderer", -2, 3, 4, 3), "target", MakeMatch("match2", 1, 2, main));
		}
		if(n == 6) match.allowMovement = true;
		if(n == 7){
			GameObject tricks = Make("tricks", -4, -3);
			tricks.AddComponent<Renderer>();
			Wire(tricks.AddComponent<Tricks>(), "changeScaleOverTime", true, "changeColorOverTime", true, "useRandomColors", true);
		}
		if(n == 10){
			// Ten tall wicks stand at x = 1 to 10. Each is 0.5 wide and 3 high around y = 1, so
			// one straight drag of the match passes through all of them.
			for(int i = 1; i <= 10; i++) MakeWick("wick" + i, i, 1, "level10wick", new Vector3(0.5f, 3, 1));
		}
	}

	static void PlayerScene(){
		Console.WriteLine("scene player");
		MakeCamera();
		GameObject go = Make("Player", 0, 0);
		go.AddComponent<Rigidbody>();
		go.AddComponent<Collider>();
		go.AddComponent<Player>().timer = go.AddComponent<KeyTimer>();
		// Both boxes are 1 by 1, so the player at y 0 touches the finish once its x passes 4.
		Make("Finish", 5, 0, null, "Finish").AddComponent<Collider>();
	}
}
