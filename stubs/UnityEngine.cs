// Stand-in for the Unity engine, not Unity: Unity can't run here. It holds only the members that the
// game's scripts call, plus what the host (example/) needs to build a scene, play frames, tap a button,
// learn which scene to build on a level load, and reset between tests (Engine, the *.all lists, Tap, Show).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;
		public static implicit operator bool (Object o) => o != null && !(o is Component c ? c.gameObject : o).destroyed;
		/// <summary>
		/// Destroys at once and casts to GameObject. A Component argument throws here, whereas
		/// Unity's destroy removes that component, and only after the current frame's updates.
		/// </summary>
		public static void DestroyObject (Object o) => ((GameObject)o).Destroy();
		public static void DontDestroyOnLoad (Object o) => ((GameObject)o).kept = true;
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		public GameObject (string name) { this.name = name; transform = AddComponent<Transform>(); all.Add(this); }
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only sets the flag. Unity's SetActive also calls OnEnable or OnDisable, but here
		/// OnEnable runs just once, in the object's first live frame.
		/// </summary>
		public void SetActive (bool value) => activeSelf = value;
		public T AddComponent<T> () where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();
		public Camera camera => GetComponent<Camera>();
		/// <summary>
		/// Matches the exact name only. Unity's Find also accepts a path of parents separated by
		/// '/'.
		/// </summary>
		public static GameObject Find (string name) => all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		public static GameObject FindWithTag (string tag) => all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
		public static GameObject FindGameObjectWithTag (string tag) => FindWithTag(tag);
		public void SendMessage (string method, object value) {
			bool got = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) got |= b.Call(method, value);
			if (!got) Debug.Log("SendMessage " + method + " has no receiver!");
		}
		internal void Destroy () {
			destroyed = true;
			all.Remove(this);
			foreach (var child in transform.children.ToList()) child.gameObject.Destroy();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public Camera camera => GetComponent<Camera>();
		internal virtual string Show () => null;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal int stage;
		public void StartCoroutine (IEnumerator routine) => Engine.Step(this, routine);
		public void Invoke (string method, float delay) => StartCoroutine(Later(method, delay));
		IEnumerator Later (string method, float delay) {
			yield return new WaitForSeconds(delay);
			Call(method);
		}
		internal bool Call (string method, params object[] args) {
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			try { m.Invoke(this, args); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
			return true;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		Vector3 at;
		bool moved;
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;
		public Vector3 position { get => at; set { at = value; moved |= Engine.playing; } }
		public Vector3 forward => new Vector3(N.Vector3.Transform(N.Vector3.UnitZ, rotation.q));
		public Transform parent { get => up; set { up?.children.Remove(this); up = value; up?.children.Add(this); } }
		public Transform GetChild (int index) => children[index];
		public void LookAt (Transform target) => rotation = Quaternion.LookRotation(target.position - position);
		public void DetachChildren () { foreach (var child in children.ToList()) child.parent = null; }
		internal override string Show () => moved ? "at " + position : null;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3 (N.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal N.Vector3 n => new N.Vector3(x, y, z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.n + b.n);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.n - b.n);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3(a.n * f);
		public static float Distance (Vector3 a, Vector3 b) => N.Vector3.Distance(a.n, b.n);
		public override string ToString () => FormattableString.Invariant($"({x:0.0}, {y:0.0}, {z:0.0})");
	}

	public struct Quaternion {
		internal N.Quaternion q;
		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => new Quaternion { q = N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)) };
		/// <summary>Turns +z toward forward, keeping world up (+y) up, as in Unity's left-handed frame.</summary>
		public static Quaternion LookRotation (Vector3 forward) {
			if (forward.n == N.Vector3.Zero) return identity;
			var z = N.Vector3.Normalize(forward.n);
			var x = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, z));
			var y = N.Vector3.Cross(z, x);
			return new Quaternion { q = N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)) };
		}
	}

	public static class Time {
		public static float deltaTime = 1 / 60f;
	}

	public static class Screen {
		public static int width = 1280, height = 720;
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine(message);
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, object> saved = new Dictionary<string, object>();
		public static int GetInt (string key) => saved.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static float GetFloat (string key) => saved.TryGetValue(key, out var v) && v is float f ? f : 0;
		public static void SetInt (string key, int value) => saved[key] = value;
		public static void SetFloat (string key, float value) => saved[key] = value;
	}

	public static class Application {
		public static int loadedLevel;
		public static string loadedLevelName;
		internal static object pending;
		public static void LoadLevel (int index) => pending = index;
		public static void LoadLevel (string name) => pending = name;
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		bool on;
		double from;
		public bool isPlaying => on && (loop || Engine.now < from + clip.length);
		public void Play () { on = true; from = Engine.now; Heard(clip); }
		public void Pause () => on = false;
		public void Stop () => on = false;
		/// <summary>
		/// Only prints the clip's name. Unity plays the clip from a temporary object at the given
		/// position.
		/// </summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) => Heard(clip);
		static void Heard (AudioClip clip) => Console.WriteLine("sound: " + clip.name);
		internal override string Show () => isPlaying ? "plays " + clip.name + (loop ? " (loop)" : "") : null;
	}

	public class Animation : Behaviour {
		string playing;
		/// <summary>
		/// Any name counts as playing. Unity only plays a clip that the component holds.
		/// </summary>
		public void Play (string name) => playing = name;
		public bool IsPlaying (string name) => playing == name;
		internal override string Show () => playing == null ? null : "animation " + playing;
	}

	/// <summary>A perspective camera at its transform, over the whole screen.</summary>
	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public Vector3 ScreenToWorldPoint (Vector3 p) {
			float h = p.z * MathF.Tan(fieldOfView * MathF.PI / 360), w = h * Screen.width / Screen.height;
			var local = new N.Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
			return transform.position + new Vector3(N.Vector3.Transform(local, transform.rotation.q));
		}
	}

	/// <summary>
	/// Has no members, so it never moves or finds a path, unlike Unity's agent.
	/// </summary>
	public class NavMeshAgent : Behaviour {
	}

	/// <summary>The engine's loop: scenes in build order, frames, coroutines, level loads.</summary>
	public static class Engine {
		public static string[] scenes = { };
		public static Action<int> build;
		internal static double now;
		internal static bool playing;
		static List<(MonoBehaviour owner, IEnumerator routine, double wake)> routines = new List<(MonoBehaviour, IEnumerator, double)>();

		public static void Reset () {
			GameObject.all.Clear();
			routines.Clear();
			PlayerPrefs.saved.Clear();
			Application.pending = null;
			now = 0;
		}

		internal static void Step (MonoBehaviour owner, IEnumerator routine) {
			if (owner.gameObject && routine.MoveNext())
				routines.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		/// <summary>Loads a pending level, then plays one frame: due coroutines, Awake and OnEnable, Start, Update.</summary>
		public static void Frame () {
			if (Application.pending != null) Load();
			playing = true;
			now += Time.deltaTime;
			// Here due coroutines resume before Update. In Unity, a coroutine waiting on
			// WaitForSeconds resumes after Update.
			foreach (var r in routines.Where(r => r.wake <= now).ToList()) {
				routines.Remove(r);
				Step(r.owner, r.routine);
			}
			var live = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in live.Where(b => b.stage == 0).ToList()) { b.stage = 1; b.Call("Awake"); b.Call("OnEnable"); }
			foreach (var b in live.Where(b => b.stage == 1).ToList()) { b.stage = 2; b.Call("Start"); }
			foreach (var b in live) if (b.enabled && b.gameObject && b.gameObject.activeInHierarchy) b.Call("Update");
			playing = false;
		}

		public static void Play (float seconds) {
			for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Frame();
		}

		static void Load () {
			var level = Application.pending;
			Application.pending = null;
			int index = level is int i ? i : Array.IndexOf(scenes, level);
			if (index < 0 || index >= scenes.Length) { Debug.Log("Level '" + level + "' couldn't be loaded"); return; }
			foreach (var g in GameObject.all.Where(g => !g.kept).ToList()) if (g) g.Destroy();
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index];
			Console.WriteLine("scene loaded: " + scenes[index]);
			build(index);
		}

		/// <summary>The screen: every active object with what its components show.</summary>
		public static string Show () => string.Join("\n", GameObject.all.Where(g => g.activeInHierarchy).Select(g =>
			g.name + string.Concat(g.components.Select(c => c.Show()).Where(s => s != null).Select(s => " | " + s))));
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
	}

	public class Text : Behaviour {
		public string text;
		internal override string Show () => "\"" + text + "\"";
	}

	public class Selectable : Behaviour {
		public bool interactable = true;
		public Image image => GetComponent<Image>();
		/// <summary>A tap: it reacts only when shown, enabled and interactable.</summary>
		public bool Tap () {
			if (!gameObject.activeInHierarchy || !enabled || !interactable || !image || !image.enabled) return false;
			Press();
			return true;
		}
		internal virtual void Press () { }
		internal override string Show () => (image && image.enabled ? "" : "hidden ") + (enabled && interactable ? "" : "disabled ");
	}

	public class Button : Selectable {
		public Action onClick;
		internal override void Press () => onClick?.Invoke();
		internal override string Show () => base.Show() + "button";
	}

	public class Toggle : Selectable {
		public bool isOn;
		public Action<bool> onValueChanged;
		internal override void Press () => onValueChanged?.Invoke(isOn = !isOn);
		internal override string Show () => base.Show() + "toggle " + (isOn ? "on" : "off");
	}
}
