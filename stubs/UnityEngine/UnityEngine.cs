// Stand-in for Unity's engine (UnityEngine), written from what this game's scripts, its example and its tests call,
// not from Unity's source. It draws and plays nothing: its screen and speakers are lines on standard output.
// A frame is 0.02 s; every collider is a trigger circle. Engine is the engine's part, for the example and the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
	public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	public static Vector2 operator *(Vector2 a, float f) => new Vector2(a.x * f, a.y * f);
	public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new Vector3();
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	public static bool operator ==(Vector3 a, Vector3 b) => Distance(a, b) < 1e-5f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	public Vector3 normalized => this != zero ? this * (1 / Distance(this, zero)) : zero;
	public static float Distance(Vector3 a, Vector3 b) {
		var d = a - b;
		return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
	}
	public static Vector3 MoveTowards(Vector3 from, Vector3 to, float maxDelta) {
		var d = Distance(from, to);
		return d <= maxDelta || d == 0 ? to : from + (to - from) * (maxDelta / d);
	}
}

public struct Quaternion {
	N.Quaternion q;
	Quaternion(N.Quaternion q) { this.q = q; }
	public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
	// z first, then x, then y, as CreateFromYawPitchRoll(y, x, z) applies them
	public static Quaternion Euler(float x, float y, float z) =>
		new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
	public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));
	public static Vector3 operator *(Quaternion r, Vector3 v) {
		var n = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), r.q);
		return new Vector3(n.X, n.Y, n.Z);
	}
	public Vector3 eulerAngles { get {
		float x = q.X, y = q.Y, z = q.Z, w = q.W;
		return new Vector3(Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
			Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))), Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
	} }
	static float Degrees(double radians) => (float)((radians * Mathf.Rad2Deg % 360 + 360) % 360);
}

public static class Mathf {
	public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
	public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	public static float Cos(float f) => (float)Math.Cos(f);
	public static float Sin(float f) => (float)Math.Sin(f);
	public static float Abs(float f) => Math.Abs(f);
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color green => new Color(0, 1, 0, 1);
	public static Color white => new Color(1, 1, 1, 1);
}

public struct Rect {
	/// <summary>
	/// The rectangle is dropped here, so buttons and images have no place or size, unlike Unity,
	/// where it sets where they are drawn and which clicks hit them.
	/// </summary>
	public Rect(float x, float y, float width, float height) { }
}

public struct Bounds {
	public Vector3 size;
}

public enum ScaleMode { StretchToFill }

public enum KeyCode { A, UpArrow, DownArrow, LeftArrow, RightArrow, KeypadEnter, JoystickButton0, JoystickButton7 }

public class SerializeField : Attribute { }

public class Object {
	public string name;

	/// <summary>
	/// The clone's components are member-by-member copies, so fields holding lists or other objects
	/// are shared with the original and children are not copied, unlike Unity, which clones the
	/// whole hierarchy and its serialized data.
	/// </summary>
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		var o = (GameObject)original;
		var copy = new GameObject(o.name + "(Clone)") { tag = o.tag };
		copy.components = o.components.Select(c => c.Copy(copy)).ToList();
		copy.transform = copy.GetComponent<Transform>();
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		Engine.Say("created " + copy.name);
		return copy;
	}

	public static void Destroy(Object o) => Engine.dead.Add((GameObject)o);
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;
	internal List<Component> components = new List<Component>();

	public GameObject(string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}

	/// <summary>
	/// No Awake is ever sent in this stub, unlike Unity, which calls it on a MonoBehaviour as soon
	/// as it is added.
	/// </summary>
	public T AddComponent<T>() where T : Component, new() {
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}

	public T GetComponent<T>() where T : Component => (T)components.FirstOrDefault(c => c is T);
	public Collider2D collider2D => GetComponent<Collider2D>();
	public Renderer renderer => GetComponent<Renderer>();
	public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
	public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public string tag { get => gameObject.tag; set => gameObject.tag = value; }
	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	public AudioSource audio => GetComponent<AudioSource>();
	public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
	public Renderer renderer => GetComponent<Renderer>();
	public Collider2D collider2D => GetComponent<Collider2D>();

	internal Component Copy(GameObject to) {
		var c = (Component)MemberwiseClone();
		c.gameObject = to;
		return c;
	}
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	public void Invoke(string method, float seconds) => Engine.invokes.Add((this, method, Engine.level + seconds));
}

public class Transform : Component {
	Vector3 local;
	public Transform parent;
	public Quaternion rotation = Quaternion.identity;
	public Vector3 eulerAngles => rotation.eulerAngles;
	/// <summary>
	/// Only the parent's position is added, so a parent's rotation and scale do not carry over to
	/// its children, unlike Unity.
	/// </summary>
	public Vector3 position {
		get => parent == null ? local : parent.position + local;
		set => local = parent == null ? value : value - parent.position;
	}
}

public class Collider2D : Behaviour {
	public float radius = 0.5f;
}

public class Rigidbody2D : Component {
	public Vector2 velocity;
	public float drag;
	public void AddForce(Vector2 force) => velocity = velocity + force * 0.02f;
}

public class Renderer : Component {
	public bool enabled = true;
	public Bounds bounds;
}

public class SpriteRenderer : Renderer {
	public Sprite sprite;
}

public class AudioClip : Object {
	public float length;
}

public class Texture : Object { }

public class Sprite : Object { }

public class AudioSource : Behaviour {
	public AudioClip clip;
	double end;
	public bool isPlaying => Engine.time < end - 1e-6;

	public void Play() {
		end = Engine.time + clip.length;
		Engine.Say("play " + clip.name);
	}

	public void Stop() {
		if (isPlaying) Engine.Say("stop " + clip.name);
		end = 0;
	}

	public void Pause() => Stop();
	public void PlayOneShot(AudioClip once) => Engine.Say("play " + once.name + " once");
}

public class Animator : Behaviour {
	Dictionary<string, object> parameters = new Dictionary<string, object>();

	public void Play(string state, int layer, float normalizedTime) => Engine.Say(gameObject.name + " play " + state);
	public void SetBool(string name, bool value) => Set(name, value);
	public void SetInteger(string name, int value) => Set(name, value);

	void Set(string name, object value) {
		if (!value.Equals(parameters.GetValueOrDefault(name, value is bool ? false : 0)))
			Engine.Say(gameObject.name + " " + name + " " + value);
		parameters[name] = value;
	}
}

public static class Time {
	public static float timeScale = 1;
	public static float deltaTime => 0.02f * timeScale;
	public static float timeSinceLevelLoad => (float)Engine.level;
}

public static class Input {
	public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);

	public static bool GetKeyDown(string name) => GetKeyDown(name == "enter" ? KeyCode.KeypadEnter : Enum.Parse<KeyCode>(name, true));

	public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.held.Contains(key);

	/// <summary>
	/// Axes jump straight to -1, 0 or 1 here, unlike Unity, which eases keyboard axes toward their
	/// value over several frames.
	/// </summary>
	public static float GetAxis(string name) =>
		name == "Horizontal" ? Axis(KeyCode.RightArrow, KeyCode.LeftArrow) : name == "Vertical" ? Axis(KeyCode.UpArrow, KeyCode.DownArrow) : 0;

	static float Axis(KeyCode plus, KeyCode minus) => (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
}

public enum EventType { Repaint }

// OnGUI runs once a frame here, for the repaint.
public class Event {
	public static Event current = new Event();
	public EventType type = EventType.Repaint;
}

public static class Screen {
	/// <summary>
	/// Fixed at 800 by 600 here, unlike Unity, which reports the real window size.
	/// </summary>
	public static int width => 800;
	public static int height => 600;
}

public static class GUI {
	public static Color color = Color.white;

	public static bool Button(Rect position, string text) {
		Engine.gui.Add("[" + text + "]");
		return Engine.clicked == text;
	}

	public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) => Engine.gui.Add(image.name);
}

public static class Application {
	public static void LoadLevel(string name) => Engine.next = name;
}

public static class Debug {
	public static void Log(object message) => Console.Error.WriteLine(message);
}

// The engine's part: keys held, the GUI button clicked, a builder for each level, prefabs kept out, frames.
public static class Engine {
	public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
	public static string clicked;
	public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
	public static readonly List<GameObject> objects = new List<GameObject>();
	internal static List<GameObject> dead = new List<GameObject>();
	internal static List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
	internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
	internal static List<string> gui = new List<string>();
	internal static string next;
	internal static double level;
	static string shownGui = "";
	static int frame;
	static HashSet<Behaviour> started = new HashSet<Behaviour>();
	static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

	internal static double time => frame * 0.02;
	internal static void Say(string line) => Console.WriteLine($"{time:F2} {line}");
	public static void Prefab(GameObject o) => objects.Remove(o);

	public static void Frame() {
		Load();
		foreach (var c in Components())
			if (c is MonoBehaviour b && b.enabled && started.Add(b)) Send(b, "Start");
		if (Time.timeScale > 0) {
			All("FixedUpdate");
			foreach (var r in Components().OfType<Rigidbody2D>()) {
				r.transform.position += (Vector3)(r.velocity * 0.02f);
				r.velocity = r.velocity * (1 - 0.02f * r.drag);
			}
			Triggers();
		}
		All("Update");
		foreach (var i in invokes.Where(i => i.due <= level + 1e-6).ToList()) {
			invokes.Remove(i);
			Send(i.behaviour, i.method);
		}
		gui.Clear();
		All("OnGUI");
		var screen = string.Join(" ", gui);
		if (screen != shownGui) Say("gui " + (shownGui = screen));
		foreach (var o in dead)
			if (objects.Remove(o)) Say("destroyed " + o.name);
		dead.Clear();
		held = new HashSet<KeyCode>(keys);
		level += 0.02 * Time.timeScale;
		Load();
		frame++;
	}

	static void Load() {
		if (next == null) return;
		Say("level " + next);
		objects.Clear();
		invokes.Clear();
		contacts.Clear();
		level = 0;
		var name = next;
		next = null;
		levels[name]();
	}

	static List<Component> Components() => objects.SelectMany(o => o.components).ToList();

	static void All(string message) {
		foreach (var c in Components()) Send(c, message);
	}

	static void Send(Component c, string message, params object[] args) {
		if (!(c is MonoBehaviour b) || !b.enabled || !objects.Contains(c.gameObject)) return;
		try {
			c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
		} catch (TargetInvocationException e) {
			Console.Error.WriteLine(e.InnerException);
		}
	}

	static void Triggers() {
		var colliders = Components().OfType<Collider2D>().Where(c => c.enabled).ToList();
		var touching = new HashSet<(Collider2D, Collider2D)>();
		for (int i = 0; i < colliders.Count; i++)
			for (int j = i + 1; j < colliders.Count; j++) {
				Collider2D a = colliders[i], b = colliders[j];
				if (a.gameObject != b.gameObject && (a.rigidbody2D != null || b.rigidbody2D != null)
					&& Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
					touching.Add((a, b));
			}
		foreach (var p in contacts.Where(p => !touching.Contains(p) && objects.Contains(p.Item1.gameObject) && objects.Contains(p.Item2.gameObject)).ToList())
			Both(p, "OnTriggerExit2D");
		foreach (var p in touching) Both(p, contacts.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
		contacts = touching;
	}

	static void Both((Collider2D a, Collider2D b) pair, string message) {
		foreach (var c in pair.a.gameObject.components.ToList()) Send(c, message, pair.b);
		foreach (var c in pair.b.gameObject.components.ToList()) Send(c, message, pair.a);
	}
}
}
