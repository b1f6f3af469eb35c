// The engine's part: builds the scene, steps 1/60 s frames, turns typed commands into clicks and taps, moves the balls and prints the state.
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	public static GameController game;
	public static GameObject[] objects;
	public static GameObject acik, koyu;
	/// <summary>
	/// Frames stepped since Scene; Frame sets Time.time to this count over 60, so the clock is
	/// computed exactly rather than summed.
	/// </summary>
	static int frame;

	/// <summary>
	/// Resets the clock, frame count and scene list, wires the controller's fields and ball
	/// prefabs, then sends Awake and Start, so it must run before Frame, Run or State.
	/// </summary>
	public static GameController Scene () {
		frame = 0;
		Time.time = 0;
		GameObject.scene.Clear ();
		GameObject player = new GameObject ("player");
		player.AddComponent<AudioSource> ();
		game = player.AddComponent<GameController> ();
		game.camera = new GameObject ("camera").AddComponent<Camera> ();
		game.camera.orthographicSize = 5;
		game.scoreTxt = new UILabel ();
		game.finishScoreTxt = new UILabel ();
		game.finishHighScoreTxt = new UILabel ();
		objects = "playButton soundButton statsButton leadButton ustBant logo reStart ustBar playScore finishScore finishHighScore".Split (' ').Select (n => new GameObject (n)).ToArray ();
		foreach (GameObject o in objects) {
			// Sets the controller field named like the object by reflection; a name with no such
			// field makes GetField return null and SetValue throw.
			typeof (GameController).GetField (o.name).SetValue (game, o);
		}
		game.soundButton.AddComponent<UISprite> ();
		game.point = new AudioClip { name = "point" };
		game.dead = new AudioClip { name = "dead" };
		acik = new GameObject ("AcikMaviCollider");
		acik.AddComponent<AcikMaviCollider> ().player = player;
		koyu = new GameObject ("KoyuMaviCollider");
		koyu.AddComponent<KoyuMaviCollider> ().player = player;
		foreach (string n in new [] { "AcikMaviTop", "KoyuMaviTop" }) {
			GameObject ball = new GameObject (n) { tag = n };
			ball.AddComponent<Rigidbody2D> ();
			ball.AddComponent<Collider2D> ();
			Resources.prefabs[n] = ball;
		}
		player.SendMessage ("Awake");
		player.SendMessage ("Start");
		return game;
	}

	public static void Frame () {
		Time.deltaTime = 1 / 60f;
		Time.time = ++frame / 60f;
		game.gameObject.SendMessage ("Update");
		// The catcher has radius 1; at 0 degrees its light-blue half faces up, and the halves turn with it.
		double a = game.transform.rotation.angle * Math.PI / 180;
		foreach (GameObject ball in GameObject.scene.ToArray ()) {
			// Velocity per second times 1/60 per frame: a ball at y 5 falling at 4.5 moves 0.075 a
			// frame and is inside radius 1 after 54 frames.
			Vector3 p = ball.transform.position = ball.transform.position + ball.rigidbody2D.velocity * Time.deltaTime;
			// The trigger fires on every frame a ball is inside the circle, not only on entry; at
			// 180 degrees the test becomes -y > 0, so a ball below hits the light half.
			if (p.x * p.x + p.y * p.y <= 1) {
				(Math.Cos (a) * p.y - Math.Sin (a) * p.x > 0 ? acik : koyu).SendMessage ("OnTriggerEnter2D", ball.GetComponent<Collider2D> ());
			}
		}
	}

	public static void Run (string command) {
		string[] w = command.Split (' ');
		if (w[0] == "tap") {
			// The flag is up for exactly one frame, so a tap is a single press.
			Input.tapped = true;
			Frame ();
			Input.tapped = false;
		} else if (w[0] == "wait") {
			// Rounds seconds to whole frames: 2.5 gives 150, 0.3 gives 18, and zero or less gives
			// none.
			for (int i = (int) Math.Round (float.Parse (w[1]) * 60); i > 0; i--) {
				Frame ();
			}
		} else if (w[0] == "click") {
			GameObject o = objects.FirstOrDefault (b => b.name == w[1] && b.activeSelf);
			if (o == null) {
				Console.WriteLine ("cannot click " + w[1] + ": not shown");
			} else {
				o.SendMessage ("OnClick");
			}
		}
	}

	/// <summary>
	/// Lists shown objects in array order; unset labels print as empty text.
	/// </summary>
	public static string State () {
		return "shown: " + string.Join (" ", objects.Where (o => o.activeSelf).Select (o => o.name))
			+ " | score " + game.scoreTxt.text + " | finish " + game.finishScoreTxt.text + " | best " + game.finishHighScoreTxt.text
			+ " | sound alpha " + game.soundButton.GetComponent<UISprite> ().alpha
			+ " | angle " + game.transform.rotation.angle.ToString ("0")
			+ string.Concat (GameObject.scene.Select (b => " | " + b.tag + " y " + b.transform.position.y.ToString ("0.00") + (b.rigidbody2D.velocity.y < 0 ? " down" : " up")));
	}

	static void Main () {
		Scene ();
		Console.WriteLine (State ());
		for (string line; (line = Console.ReadLine ()) != null; ) {
			Run (line);
			Console.WriteLine (State ());
		}
	}
}
