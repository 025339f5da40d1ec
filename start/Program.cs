// The start: does the engine's part and no more, on the stand-ins in stubs/. It builds the game scene
// in code (or, with the argument "test", the effects test screen), plays it frame by frame and turns
// typed commands into taps, triggers, keys, clicks and time. All art is a blank placeholder.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Plays the scene chosen by the first argument (only the exact word "test" picks the test
	/// screen), then turns each line read from standard input into one command.
	/// </summary>
	public static void Main(string[] args) {
		start(args.Length > 0 && args[0] == "test");
		string line;
		// The loop ends at end of input, at a line that trims to "quit", or once a script has set
		// Engine.quit through Application.Quit, e.g. after the key Escape command.
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
			command(line);
		}
	}

	// Builds the scene and plays its first frame, in which each script starts.
	public static void start(bool testScreen) {
		// Reset deactivates every old object, so their OnDisable handlers drop their static
		// EasyTouch subscriptions, then forgets the objects and the cached prefs; a second start
		// therefore rereads the prefs file and holds no listeners from the first scene.
		Engine.Reset();
		if (testScreen) {
			buildTest();
		} else {
			buildGame();
		}
		// This first frame runs Start on every behaviour before any FixedUpdate, Update or OnGUI,
		// so the scene's starting state is in place before the first command.
		Engine.Frame();
	}

	private static GameObject place(string name, float x, float y, float z) {
		GameObject placed = new GameObject(name);
		placed.transform.position = new Vector3(x, y, z);
		return placed;
	}

	/// <summary>
	/// The name is both the object's name and the pathName that iTweenPath.GetPath looks up.
	/// </summary>
	private static void path(string name, params Vector3[] nodes) {
		iTweenPath path = new GameObject(name).AddComponent<iTweenPath>();
		path.pathName = name;
		path.nodes.AddRange(nodes);
	}

	private static void buildGame() {
		GameObject[] coins = new GameObject[5];
		Transform[] restPositions = new Transform[5];
		string[] pathNames = new string[5];
		// Coin i sits at x = -1 + 0.5i, so Coin1 is at -1 and Coin5 at 1. A separate CoinPos
		// marker at the same spot keeps the rest position fixed while the coin itself is tweened
		// away.
		for (int i = 0; i < 5; i++) {
			float x = -1 + 0.5f * i;
			restPositions[i] = place("CoinPos" + (i + 1), x, 0.2f, -11.5f).transform;
			coins[i] = place("Coin" + (i + 1), x, 0.2f, -11.5f);
			coins[i].AddComponent<Renderer>();
			pathNames[i] = "MVPathCoin0" + (i + 1);
			// The paths are MVPathCoin01 to MVPathCoin05. Each starts above its own coin's x and
			// ends at the common point (0, 0.3, -6).
			path(pathNames[i], new Vector3(x, 0.5f, -10), new Vector3(0, 0.5f, -8), new Vector3(0, 0.3f, -6));
		}
		path("MVPathMiss01", new Vector3(0, 1, -9), new Vector3(0, 1.5f, -10), new Vector3(0, 0.5f, -11));

		GameManager manager = place("GameManager", 0, 0, 0).AddComponent<GameManager>();
		manager.coins = coins;
		manager.defaultPos = restPositions;
		// Four effect objects, NFCEventsEffect0 to NFCEventsEffect3.
		manager.NFCEventsEffect = Enumerable.Range(0, 4).Select(i => new GameObject("NFCEventsEffect" + i)).ToArray();

		GameTutorial tutorial = place("Tutorial", 0, 3, -11).AddComponent<GameTutorial>();
		// The tutorial's rest position is set to where it was just placed, (0, 3, -11).
		tutorial.defaultPos = tutorial.transform.position;
		GameObject insertCoint = place("InsertCoint", 1.5f, 0.2f, -11.5f);
		InsertCoin insertCoin = insertCoint.AddComponent<InsertCoin>();
		insertCoin.coins = coins;
		insertCoin.movePathNames = pathNames;
		insertCoin.coinTutorial = tutorial.gameObject;
		insertCoint.AddComponent<AudioSource>();
		place("BallStopper", 0, 0.2f, 0.5f);

		GameObject ball = place("Ball", 0, 0.2f, -6);
		ball.AddComponent<Ball>();
		ball.AddComponent<Renderer>();
		ball.AddComponent<Collider>();
		place("BallOver", 0, 0, -7).AddComponent<BallOver>();
		MissOut missOut = place("MissOut", 0, 0, 2).AddComponent<MissOut>();
		missOut.missObj = place("MissObj", 0, -1, -9);
		missOut.missObj.AddComponent<ResetMiss>();
		missOut.missObjMesh = place("MissObjMesh", 0, -1, -9);
		missOut.missObjMesh.AddComponent<Renderer>();
		// Twelve textures, MissTexture1 to MissTexture12.
		missOut.mainTex = Enumerable.Range(1, 12).Select(i => new Texture { name = "MissTexture" + i }).ToArray();

		GameObject bar = place("bar", 0, 0.3f, -3);
		// The bar starts tilted 335 degrees about x.
		bar.transform.eulerAngles = new Vector3(335, 0, 0);
		bar.AddComponent<BarRotate>();
		bar.AddComponent<AudioSource>();
		place("windmill", 0, 0.5f, 0).AddComponent<WindMillRotate>();
		place("ResetCoinDoubleTap", -1.5f, 0.2f, -11.5f).AddComponent<ResetCoin>();

		ChangeCamera changeCamera = place("CameraChange", 1.5f, 0.2f, -12).AddComponent<ChangeCamera>();
		changeCamera.mainCamera = place("Main Camera", 0, 3, -14).AddComponent<Camera>();
		changeCamera.gameTarget = place("GameTarget", 0, 0, -4).transform;
		changeCamera.prizeTarget = place("PrizeTarget", 0, -2, -12).transform;

		place("Lever", 2, 0, -11).AddComponent<LeverJoystickEvent>();
		place("FlipperL", -0.6f, 0, -8).AddComponent<Flipper>();
		place("FlipperR", 0.6f, 0, -8).AddComponent<Flipper>();
	}

	// Each GameObject field gets a blank object, and each Texture field a blank texture, named after it.
	private static void buildTest() {
		test screen = new GameObject("test").AddComponent<test>();
		foreach (FieldInfo field in typeof(test).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			if (field.FieldType == typeof(GameObject)) {
				GameObject blank = new GameObject(field.Name);
				blank.AddComponent<Renderer>();
				field.SetValue(screen, blank);
			} else {
				field.SetValue(screen, new Texture { name = field.Name });
			}
		}
		// The two result objects start hidden. They are deactivated after their fields are set, so
		// their OnDisable runs with the screen in place.
		screen.mAtariObject.SetActive(false);
		screen.mHazureObject.SetActive(false);
	}

	public static void command(string line) {
		// Runs of spaces are dropped, and name rejoins all words after the first with single
		// spaces, so "tap Main   Camera" looks up "Main Camera".
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string name = string.Join(" ", words.Skip(1));
		// A blank line gives no first word and does nothing. A guarded case whose when clause
		// fails, e.g. "wait abc", drops to default and prints "unknown command".
		switch (words.FirstOrDefault()) {
		case null:
			break;
		case "tap":
			find(name, EasyTouch.SimpleTap);
			break;
		case "doubletap":
			find(name, EasyTouch.DoubleTap);
			break;
		case "enter":
			// Looks up the ball first and then the named trigger. OnTriggerEnter is sent with the
			// ball's Collider; if either object is missing, only a message is printed.
			find("Ball", ball => find(name, trigger => trigger.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>())));
			break;
		case "nfc":
			find("GameManager", manager => manager.SendMessage("startNFC"));
			break;
		// Sends one move and an immediate end, without playing a frame.
		case "joystick" when words.Length == 4 && number(words[2], out float axisX) && number(words[3], out float axisY):
			EasyJoystick.JoystickMove(words[1], new Vector2(axisX, axisY));
			EasyJoystick.JoystickMoveEnd(words[1]);
			break;
		// The key counts as held for one frame only, because Frame clears heldKey at its end.
		case "key" when Enum.TryParse(name, out KeyCode key):
			Input.heldKey = key;
			Engine.Frame();
			break;
		case "click" when words.Length == 3 && number(words[1], out float x) && number(words[2], out float y):
			// Only the next frame's mouse-up OnGUI pass sees the click; Frame then clears it.
			GUI.click = new Vector2(x, y);
			Engine.Frame();
			break;
		case "wait" when number(name, out float seconds):
			// Plays seconds / deltaTime frames, rounded: with the 0.02 step, "wait 1" plays 50
			// frames and "wait 2.1" plays 105.
			for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime); frame++) {
				Engine.Frame();
			}
			break;
		case "show":
			show();
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	private static bool number(string word, out float value) {
		// The invariant culture makes "0.7" parse the same under any locale.
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	private static void find(string name, Action<GameObject> act) {
		// GameObject.Find only sees active objects, so an inactive object is reported as missing.
		GameObject found = GameObject.Find(name);
		if (found == null) {
			Console.WriteLine("no object named " + name);
		} else {
			act(found);
		}
	}

	private static void show() {
		// Lists every object, inactive ones included. The renderer part is added only when the
		// object has a Renderer.
		foreach (GameObject shown in Engine.objects) {
			Renderer renderer = shown.GetComponent<Renderer>();
			Console.WriteLine($"{shown.name}: active {shown.activeSelf}, position {shown.transform.position}, rotation {shown.transform.eulerAngles}"
				+ (renderer == null ? "" : $", shows {renderer.enabled}, color {renderer.material.color}, texture {renderer.material.mainTexture?.name ?? "none"}"));
		}
		Console.WriteLine("PlayerPrefs (" + PlayerPrefs.path + "):");
		// The file exists only after some script has called PlayerPrefs.Save.
		if (File.Exists(PlayerPrefs.path)) {
			Console.Write(File.ReadAllText(PlayerPrefs.path));
		}
	}
}
