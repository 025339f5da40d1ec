// Stand-in for the Unity engine, namespace UnityEngine: not Unity, only a plain stand-in that lets the
// scripts in src/ run. It holds what they call, plus the frame loop (Engine) that the start drives.
// There is no physics, no rendering and no parenting: a Renderer only keeps its flag, colour and
// texture, and a local position is the world position.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// The clone gets only the name, active flag, position and rotation and no components of
		/// the original, unlike Unity, which copies all components and their values.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.activeSelf = original.activeSelf;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		/// <summary>
		/// Removes the component at once, unlike Unity, which destroys it at the end of the current
		/// frame.
		/// </summary>
		public static void Destroy(Component component) {
			component.destroyed = true;
			component.gameObject.components.Remove(component);
		}
	}

	public class GameObject : Object {
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name) {
			// Matches the whole name only, unlike Unity, which also accepts a hierarchy path with
			// slashes.
			return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			if (activeSelf) {
				component.call("OnEnable");
			}
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value) {
			if (activeSelf != value) {
				activeSelf = value;
				SendMessage(value ? "OnEnable" : "OnDisable");
			}
		}

		// Calls the method, private ones too, on every component that has it, as the engine does.
		public void SendMessage(string methodName, object value = null) {
			foreach (Component component in components.ToArray()) {
				component.call(methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool destroyed;

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal void call(string methodName, object value = null) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	// Plays the scene: each frame Start (once), FixedUpdate, Update and OnGUI on every active behaviour,
	// OnGUI once for each GUI event: a layout, the click if there is one, and a repaint.
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;

		public static void Reset() {
			foreach (GameObject o in objects.ToArray()) {
				o.SetActive(false);
			}
			objects.Clear();
			PlayerPrefs.prefs = null;
			quit = false;
		}

		public static void Frame() {
			MonoBehaviour[] behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started)) {
				behaviour.started = true;
				behaviour.call("Start");
			}
			play(behaviours, "FixedUpdate");
			play(behaviours, "Update");
			foreach (EventType type in GUI.click == null ? new[] { EventType.Layout, EventType.Repaint } : new[] { EventType.Layout, EventType.MouseUp, EventType.Repaint }) {
				Event.current.type = type;
				play(behaviours, "OnGUI");
			}
			Input.heldKey = null;
			GUI.click = null;
		}

		private static void play(MonoBehaviour[] behaviours, string step) {
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.destroyed && b.gameObject.activeSelf)) {
				behaviour.call(step);
			}
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 eulerAngles {
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public Vector3 up => rotation * new Vector3(0, 1, 0);

		public void Translate(float x, float y, float z) {
			position = position + rotation * new Vector3(x, y, z);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public struct Quaternion {
		private const float radians = (float)(Math.PI / 180);
		public float x, y, z, w;

		private Quaternion(N.Quaternion q) {
			x = q.X;
			y = q.Y;
			z = q.Z;
			w = q.W;
		}

		private N.Quaternion numerics => new N.Quaternion(x, y, z, w);

		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		// Unity's order: z first, then x, then y, which is what yaw-pitch-roll does.
		public static Quaternion Euler(float x, float y, float z) {
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians));
		}

		public Vector3 eulerAngles {
			get {
				float ex = (float)Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
				float ey = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float ez = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(degrees(ex), degrees(ey), degrees(ez));
			}
		}

		private static float degrees(float angle) {
			// Rounds to three decimals, which Unity does not, so (0, 0, 0) prints exactly.
			float value = (float)Math.Round(angle / radians, 3) % 360;
			return value < 0 ? value + 360 : value;
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			N.Vector3 f = N.Vector3.Normalize(new N.Vector3(forward.x, forward.y, forward.z));
			N.Vector3 r = N.Vector3.Normalize(N.Vector3.Cross(new N.Vector3(upwards.x, upwards.y, upwards.z), f));
			N.Vector3 u = N.Vector3.Cross(f, r);
			return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			return new Quaternion(N.Quaternion.Slerp(a.numerics, b.numerics, Math.Clamp(t, 0, 1)));
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point) {
			N.Vector3 v = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), rotation.numerics);
			return new Vector3(v.X, v.Y, v.Z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1, 1, 1, 1);
		public static Color yellow => new Color(1, 0.92f, 0.016f, 1);

		public static bool operator ==(Color c1, Color c2) => c1.Equals(c2);
		public static bool operator !=(Color c1, Color c2) => !c1.Equals(c2);
		public override bool Equals(object other) => other is Color c && (r, g, b, a) == (c.r, c.g, c.b, c.a);
		public override int GetHashCode() => (r, g, b, a).GetHashCode();

		public override string ToString() => FormattableString.Invariant($"RGBA({r}, {g}, {b}, {a})");
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.02 seconds per frame, unlike Unity, where deltaTime is the measured frame
		/// time. Each frame here also runs FixedUpdate exactly once.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public static class Screen {
		public static int width = 1920;
		public static int height = 1080;
	}

	public class Texture : Object {
	}

	public class Material {
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Collider : Component {
	}

	public class Camera : Component {
	}

	public class AudioSource : Component {
		/// <summary>
		/// Prints the object's name instead of playing a clip.
		/// </summary>
		public void Play() {
			Console.WriteLine("sound: " + gameObject.name);
		}
	}

	// Kept in a plain-text file, one key=value a line; its path is the setting PLAYERPREFS_FILE.
	public static class PlayerPrefs {
		internal static Dictionary<string, string> prefs;

		public static string path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

		private static Dictionary<string, string> load() {
			if (prefs == null) {
				prefs = File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			}
			return prefs;
		}

		public static int GetInt(string key, int defaultValue = 0) => int.TryParse(GetString(key), out int value) ? value : defaultValue;
		public static string GetString(string key) => load().GetValueOrDefault(key, "");
		public static void SetInt(string key, int value) => SetString(key, value.ToString());
		public static void SetString(string key, string value) => load()[key] = value;
		public static void Save() => File.WriteAllLines(path, load().Select(p => p.Key + "=" + p.Value));
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static KeyCode? heldKey;

		public static bool GetKey(KeyCode key) => heldKey == key;
	}

	public enum RuntimePlatform { Android }

	public static class Application {
		public static RuntimePlatform platform => RuntimePlatform.Android;

		public static void Quit() {
			// Only sets Engine.quit, which the command loop checks; in a Unity player, Quit ends
			// the application.
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Random {
		private static System.Random random = new System.Random();

		public static void InitState(int seed) {
			random = new System.Random(seed);
		}

		public static float value => (float)random.NextDouble();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public enum EventType { MouseUp, Repaint, Layout }

	// The GUI event that the current OnGUI call handles.
	public class Event {
		public static Event current = new Event();
		public EventType type;
	}

	// A click at a screen pixel (top-left origin) makes the buttons it falls in true in the next frame's
	// mouse-up OnGUI.
	public static class GUI {
		public static Vector2? click;

		public static bool Button(Rect position, string text) {
			// Needs no earlier press and draws nothing: a click inside the rectangle is enough,
			// unlike Unity, which needs press and release on the button.
			return Event.current.type == EventType.MouseUp && click is Vector2 c && c.x >= position.x && c.x < position.x + position.width && c.y >= position.y && c.y < position.y + position.height;
		}
	}
}
