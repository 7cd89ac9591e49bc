// Stand-in for the Unity engine: the members the game's scripts call, and Engine, a player loop that runs them frame by frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public string name;

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		GameObject source = (GameObject)original;
		GameObject clone = new GameObject(source.name + "(Clone)");
		clone.tag = source.tag;
		clone.transform.position = position;
		clone.transform.rotation = rotation;
		foreach (Component c in World.components.FindAll(c => c.gameObject == source && !(c is Transform))) {
			Component copy = (Component)c.MemberwiseClone();
			copy.gameObject = clone;
			World.components.Add(copy);
		}
		clone.active = source.active;
		return clone;
	}

	public static void Destroy(Object obj, float t = 0) {
		World.timers[(GameObject)obj] = Time.time + t;
	}

	public static void DontDestroyOnLoad(Object target) {
		World.kept.Add(target as GameObject ?? ((Component)target).gameObject);
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;
	bool isActive = true;

	public GameObject(string name) {
		this.name = name;
		World.objects.Add(this);
		transform = AddComponent<Transform>();
	}

	public bool active {
		get { return isActive; }
		set {
			if (isActive == value) return;
			isActive = value;
			foreach (MonoBehaviour b in World.Behaviours(this)) {
				if (value) World.Enable(b);
				else if (World.woken.Contains(b)) World.Call(b, "OnDisable");
			}
		}
	}

	public T GetComponent<T>() where T : Component {
		return World.components.Find(c => c.gameObject == this && c is T) as T;
	}

	// As Unity's serializer does for a scene: each null public field of a [System.Serializable] class gets an instance.
	public T AddComponent<T>() where T : Component, new() {
		T component = new T();
		component.gameObject = this;
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			System.Type type = f.FieldType;
			if (f.GetValue(component) == null && type.IsClass && type != typeof(string) && !type.IsArray && type.IsDefined(typeof(System.SerializableAttribute), false)) {
				f.SetValue(component, System.Activator.CreateInstance(type));
			}
		}
		World.components.Add(component);
		return component;
	}

	public static GameObject FindWithTag(string tag) {
		return World.objects.Find(g => g.active && g.tag == tag);
	}

	public void SendMessage(string methodName, object value, SendMessageOptions options) {
		bool received = false;
		foreach (MonoBehaviour b in World.Behaviours(this)) received |= World.Call(b, methodName, value);
		if (!received && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + methodName + " has no receiver!");
	}
}

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }

	public T GetComponent<T>() where T : Component {
		return gameObject.GetComponent<T>();
	}
}

public class Transform : Component {
	public Vector3 position;
	public Quaternion rotation;
}

public class MonoBehaviour : Component {
	// Runs the routine at once up to its first yield, as Unity does; Engine goes on with it in later frames.
	public void StartCoroutine(IEnumerator routine) {
		if (routine.MoveNext()) World.routines.Add(new Routine { owner = this, body = routine, frame = World.frame });
	}
}

// A wait on game time: as a yielded IEnumerator, it keeps the coroutine waiting while MoveNext is true.
public class WaitForSeconds : IEnumerator {
	float due;

	public WaitForSeconds(float seconds) {
		due = Time.time + seconds;
	}

	object IEnumerator.Current { get { return null; } }
	bool IEnumerator.MoveNext() { return !World.Due(due); }
	void IEnumerator.Reset() { }
}

// Stand-in for the sound device: a clip played is a line in the log.
public class AudioSource : Component {
	public void PlayOneShot(AudioClip clip, float volumeScale) {
		Debug.Log("sound: " + clip.name);
	}
}

public class AudioClip : Object { }

// The stand-in's physics treats every collider as a sphere.
public class Collider : Component {
	public float radius = 0.5f;
}

public class Collision {
	public Collider collider;
}

public class Texture : Object {
	public int width, height;
}

// Nothing is rendered: a texture keeps only its size.
public class Texture2D : Texture {
	public Texture2D(int width, int height) {
		this.width = width;
		this.height = height;
	}

	public void SetPixels(Color[] colors) { }
	public void Apply() { }
}

public struct Color {
	public float r, g, b, a;
	public static readonly Color black = new Color { a = 1 };
}

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
		t = System.Math.Clamp(t, 0, 1);
		return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}
}

// Nothing is rendered, so a rotation keeps its Euler angles and is interpolated on them.
public struct Quaternion {
	Vector3 angles;
	public static readonly Quaternion identity = new Quaternion();

	public static Quaternion Euler(Vector3 euler) {
		return new Quaternion { angles = euler };
	}

	public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
		return Euler(Vector3.Lerp(a.angles, b.angles, t));
	}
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

// A phone held upright.
public static class Screen {
	public static readonly int width = 480, height = 800;
}

// Stand-in renderer: each call adds one text line to this frame's screen.
public static class GUI {
	public static void DrawTexture(Rect position, Texture image) {
		Draw("texture " + (image.name ?? image.width + "x" + image.height), position);
	}

	public static void Label(Rect position, string text) {
		Draw("label \"" + text + "\"", position);
	}

	static void Draw(string what, Rect r) {
		Engine.screen.Add(what + " at (" + r.x + ", " + r.y + ", " + r.width + ", " + r.height + ")");
	}
}

public static class Time {
	public static float time { get { return World.frame / 60f; } }
	public static float deltaTime { get { return 1 / 60f; } }
}

public static class Random {
	static System.Random random = new System.Random(1);

	public static int Range(int min, int max) {
		return random.Next(min, max);
	}

	public static float value { get { return (float)random.NextDouble(); } }
}

public static class Debug {
	public static void Log(object message) {
		System.Console.WriteLine(message);
	}
}

public static class PlayerPrefs {
	static Dictionary<string, int> ints = new Dictionary<string, int>();

	public static int GetInt(string key) {
		return ints.GetValueOrDefault(key);
	}

	public static void SetInt(string key, int value) {
		ints[key] = value;
	}
}

public static class Application {
	public static void LoadLevel(int index) {
		World.pending = index;
	}

	public static int loadedLevel { get { return World.level; } }
	public static bool isLoadingLevel { get { return World.pending >= 0; } }
}

public enum KeyCode { Space, LeftArrow, RightArrow }

public static class Input {
	public static bool GetKeyDown(KeyCode key) {
		return World.keys.Contains(key);
	}
}

// The stand-in's own player loop, not a Unity name: the scenes it loads, and the frames it runs.
public static class Engine {
	public static System.Action[] scenes;
	public static List<string> screen = new List<string>();

	// Every object leaves the scene without callbacks; time, coroutines and keys start over.
	public static void Reset() {
		World.objects.Clear();
		World.components.Clear();
		World.woken.Clear();
		World.started.Clear();
		World.routines.Clear();
		World.timers.Clear();
		World.kept.Clear();
		World.keys.Clear();
		World.touching.Clear();
		World.frame = World.level = 0;
		World.pending = -1;
		screen = new List<string>();
	}

	public static void Press(KeyCode key) {
		World.keys.Add(key);
	}

	public static void Run(float seconds) {
		for (int i = (int)System.Math.Round(seconds * 60); i > 0; i--) Step();
		Debug.Log("view at " + Time.time.ToString("0.00") + " s:" + string.Concat(World.Colliders().Select(c => " " + c.tag + " (" + (int)System.Math.Round(c.transform.position.x) + ", " + (int)System.Math.Round(c.transform.position.z) + ")")));
	}

	// One frame of 1/60 s.
	public static void Step() {
		World.frame++;

		foreach (MonoBehaviour b in World.Behaviours(null)) {
			if (!World.woken.Contains(b) && b.gameObject.active) World.Enable(b);
		}
		foreach (MonoBehaviour b in World.Behaviours(null)) {
			if (World.woken.Contains(b) && b.gameObject.active && World.started.Add(b)) World.Call(b, "Start");
		}

		World.CallStarted("Update");

		foreach (Routine r in World.routines.ToList()) {
			if (!World.objects.Contains(r.owner.gameObject)) World.routines.Remove(r);
			else if (r.frame < World.frame && !(r.body.Current is IEnumerator wait && wait.MoveNext())) {
				r.frame = World.frame;
				if (!r.body.MoveNext()) World.routines.Remove(r);
			}
		}

		List<Collider> colliders = World.Colliders();
		HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		for (int i = 0; i < colliders.Count; i++) {
			for (int j = i + 1; j < colliders.Count; j++) {
				Collider a = colliders[i], b = colliders[j];
				Vector3 p = a.transform.position, q = b.transform.position;
				float dx = p.x - q.x, dy = p.y - q.y, dz = p.z - q.z;
				if (dx * dx + dy * dy + dz * dz >= (a.radius + b.radius) * (a.radius + b.radius)) continue;
				touching.Add((a, b));
				if (World.touching.Contains((a, b))) continue;
				foreach (MonoBehaviour m in World.Behaviours(a.gameObject)) World.Call(m, "OnCollisionEnter", new Collision { collider = b });
				foreach (MonoBehaviour m in World.Behaviours(b.gameObject)) World.Call(m, "OnCollisionEnter", new Collision { collider = a });
			}
		}
		World.touching = touching;

		List<string> shown = screen;
		screen = new List<string>();
		World.CallStarted("OnGUI");
		if (!screen.SequenceEqual(shown)) {
			Debug.Log("screen at " + Time.time.ToString("0.00") + " s:");
			foreach (string line in screen) Debug.Log("  " + line);
		}

		foreach (GameObject g in World.timers.Keys.Where(g => World.Due(World.timers[g])).ToList()) {
			World.timers.Remove(g);
			World.Leave(g);
		}
		if (World.pending >= 0) {
			int level = World.pending;
			World.pending = -1;
			foreach (GameObject g in World.objects.Where(g => !World.kept.Contains(g)).ToList()) World.Leave(g);
			scenes[level]();
			World.level = level;
		}

		World.keys.Clear();
	}
}

// Engine's bookkeeping: the scene, woken and started behaviours, coroutines, timers, keys.
// It is seen by this file alone, so that no script member can hide it or reach it.
file static class World {
	public static List<GameObject> objects = new List<GameObject>();
	public static List<Component> components = new List<Component>();
	public static HashSet<Component> woken = new HashSet<Component>(), started = new HashSet<Component>();
	public static List<Routine> routines = new List<Routine>();
	public static Dictionary<GameObject, float> timers = new Dictionary<GameObject, float>();
	public static HashSet<GameObject> kept = new HashSet<GameObject>();
	public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
	public static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
	public static int frame, level, pending = -1;

	public static bool Due(float time) {
		return Time.time >= time - 0.0001f;
	}

	// The behaviours of one object, or of every object when it is null, in creation order.
	public static List<MonoBehaviour> Behaviours(GameObject g) {
		return components.OfType<MonoBehaviour>().Where(b => g == null || b.gameObject == g).ToList();
	}

	public static List<Collider> Colliders() {
		return components.OfType<Collider>().Where(c => c.gameObject.active).ToList();
	}

	// The method of every started behaviour of an active object, creation order, over a copy of the list.
	public static void CallStarted(string method) {
		foreach (MonoBehaviour b in Behaviours(null)) {
			if (started.Contains(b) && b.gameObject.active) Call(b, method);
		}
	}

	// Awake the first time, then OnEnable.
	public static void Enable(MonoBehaviour b) {
		if (woken.Add(b)) Call(b, "Awake");
		Call(b, "OnEnable");
	}

	public static bool Call(object target, string method, params object[] args) {
		MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m != null) m.Invoke(target, args);
		return m != null;
	}

	public static void Leave(GameObject g) {
		objects.Remove(g);
		components.RemoveAll(c => c.gameObject == g);
	}
}

file class Routine {
	public MonoBehaviour owner;
	public IEnumerator body;
	public int frame;
}

}
