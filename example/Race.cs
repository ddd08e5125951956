// Does Unity's part for the race scene: makes its objects, calls Start, then each frame moves the bodies,
// calls OnTriggerEnter at the gates they pass, and Update.
using System;
using System.Reflection;
using UnityEngine;

public class Race {
	/// <summary>
	/// Frame places gate i at 500 + 3000 i along -x, so start-finish is both index 0 at 500 and
	/// index 3 at 9500; passing the whole array runs one lap in order.
	/// </summary>
	public static readonly string[] gates = { "start-finish", "middle1", "middle2", "start-finish" };
	public NewBehaviourScript car;
	public antipalos opponent;
	public TextMesh gameover, time, speeds, best;
	/// <summary>
	/// Start and Update are sent in this order: car, opponent, best-time script, then the chase
	/// camera.
	/// </summary>
	private readonly MonoBehaviour[] scripts;

	public Race () {
		GameObject view = Make ("Main Camera", 10f, 2f, 0f);
		car = Make ("car", 0f, 0f, -2f).AddComponent<NewBehaviourScript> ();
		opponent = Make ("antipalos", 0f, 0f, 2f).AddComponent<antipalos> ();
		car.gameObject.AddComponent<Rigidbody> ().mass = opponent.gameObject.AddComponent<Rigidbody> ().mass = 1000f;
		car.gameObject.AddComponent<AudioSource> ();
		car.rar = new AudioClip { name = "rar" };
		car.aaaa = new AudioClip { name = "aaaa" };
		car.gazi = Make ("gazi", 100f, 50f, 10f);
		car.freno = Make ("freno", 20f, 50f, 10f);
		// The chained assignment gives both buttons the same 60 by 60 box, so the press at gazi's
		// centre (100, 50) that Main makes lands on gazi alone.
		car.gazi.AddComponent<Collider> ().size = car.freno.AddComponent<Collider> ().size = new Vector3 (60f, 60f, 1f);
		car.antipalos = opponent.gameObject;
		car.gameover = (gameover = Make ("gameover", 0f, 0f, 0f).AddComponent<TextMesh> ()).gameObject;
		car.time = (time = Make ("time", 0f, 0f, 0f).AddComponent<TextMesh> ()).gameObject;
		car.speeds = (speeds = Make ("speeds", 0f, 0f, 0f).AddComponent<TextMesh> ()).gameObject;
		best = Make ("besttime", 0f, 0f, 0f).AddComponent<TextMesh> ();
		Camera.main = view.AddComponent<Camera> ();
		camera chase = view.AddComponent<camera> ();
		chase.car = car.gameObject;
		scripts = new MonoBehaviour[] { car, opponent, best.gameObject.AddComponent<Besttime> (), chase };
		foreach (MonoBehaviour script in scripts) Send (script, "Start");
	}

	static GameObject Make (string name, float x, float y, float z) {
		GameObject made = new GameObject (name);
		made.transform.position = new Vector3 (x, y, z);
		return made;
	}

	public static void Send (MonoBehaviour script, string message, params object[] args) {
		// Finds the method by name among public and non-public instance methods; when a script has
		// none, GetMethod gives null and the call throws.
		script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke (script, args);
	}
	public static void Enter (MonoBehaviour script, params string[] names) {
		// Each gate gets a new object at the origin, and its Collider is what OnTriggerEnter
		// receives.
		foreach (string gate in names) Send (script, "OnTriggerEnter", new GameObject (gate).AddComponent<Collider> ());
	}

	// The track runs straight ahead, along -x: gate i stands 500 + 3000 i from the start.
	public void Frame (float deltaTime) {
		Time.deltaTime = deltaTime;
		foreach (MonoBehaviour racer in new MonoBehaviour[] { car, opponent }) {
			float before = -racer.transform.position.x;
			// The stub Rigidbody only holds velocity, so position is integrated here: at 0.125 s
			// and -300 in x, the racer moves 37.5 along -x.
			racer.transform.position = racer.transform.position + racer.GetComponent<Rigidbody> ().velocity * deltaTime;
			for (int i = 0; i < gates.Length; i++) {
				float at = 500f + 3000f * i;
				// A gate fires on the frame when distance first reaches it: from 490 to 510 passes
				// 500. A long step can cross several gates, entered in index order; moving back
				// along +x fires none.
				if (before < at && -racer.transform.position.x >= at) Enter (racer, gates[i]);
			}
		}
		// Update follows the moves and the gate triggers, so scripts see this frame's positions.
		foreach (MonoBehaviour script in scripts) Send (script, "Update");
	}

	static void Main () {
		Race race = new Race ();
		Input.mousePosition = race.car.gazi.transform.position;
		// 1200 frames of 0.02 s make 24 s; the gas is held from frame 160 (3.2 s) until its
		// release at frame 850 (17 s).
		for (int frame = 1; frame <= 1200; frame++) {
			Input.mouseButtonDown = frame == 160;
			Input.mouseButton = frame >= 160 && frame < 850;
			Input.mouseButtonUp = frame == 850;
			race.Frame (0.02f);
			// Every 25 frames, half a second, one row is printed; frame / 50 gives the seconds.
			if (frame % 25 == 0)
				Console.WriteLine ("{0,4:0.0}s | {1} | {2} | {3} | {4}", frame / 50f, race.gameover.text.Replace ('\n', ' '), race.time.text, race.speeds.text, race.best.text);
		}
		race.car.cache ();
		race.car.play ();
	}
}
