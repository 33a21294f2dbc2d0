// Stand-in for the Unity engine (UnityEngine), which can't be had here: one scene of GameObjects,
// run frame by frame by a host. Only the members that src/ calls, plus the few that a host needs to
// build and drive a scene (AddComponent, Engine, BoxCollider, AudioSource, Time). Nothing is drawn
// and no sound is played.
using System.Reflection;

// GameManager imports this namespace and uses nothing from it; a namespace exists only with a type in it.
namespace UnityEngine.UI { class Unused { } }

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		internal Object Clone() => (Object)MemberwiseClone();

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var copy = ((GameObject)original).Copy(null);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			if (copy.activeSelf)
				copy.Broadcast(true);
			return copy;
		}

		/// <summary>
		/// Removes the object at once and calls no OnDisable or OnDestroy, unlike Unity, which
		/// destroys it after the current frame's updates and calls both.
		/// </summary>
		public static void Destroy(Object obj) {
			var gameObject = (GameObject)obj;
			if (gameObject.transform.parent == null)
				GameObject.roots.Remove(gameObject);
			else
				gameObject.transform.parent.children.Remove(gameObject.transform);
			gameObject.destroyed = true;
		}

		public static Object FindObjectOfType(Type type) =>
			GameObject.All().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> roots = new();
		internal readonly List<Component> components = new();
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject => this;
		public bool activeInHierarchy =>
			activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name, GameObject parent = null) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			transform.parent = parent?.transform;
			if (parent == null)
				roots.Add(this);
			else
				parent.transform.children.Add(transform);
		}

		// Active objects in hierarchy order.
		internal static IEnumerable<GameObject> All() => roots.ToList().SelectMany(r => r.ActiveTree());

		IEnumerable<GameObject> ActiveTree() =>
			activeSelf ? transform.children.ToList().SelectMany(c => c.gameObject.ActiveTree()).Prepend(this) : [];

		public static GameObject Find(string name) {
			var path = name.Split('/');
			if (path.Length == 1)
				return All().FirstOrDefault(g => g.name == name);
			var found = roots.FirstOrDefault(g => g.activeSelf && g.name == path[0]);
			foreach (var part in path.Skip(1))
				found = found?.transform.children.Select(c => c.gameObject).FirstOrDefault(g => g.activeSelf && g.name == part);
			return found;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			if (activeInHierarchy && component is MonoBehaviour behaviour)
				behaviour.SetActive(true);
			return component;
		}

		public void SetActive(bool value) {
			if (activeSelf == value)
				return;
			activeSelf = value;
			if (transform.parent == null || transform.parent.gameObject.activeInHierarchy)
				Broadcast(value);
		}

		// Awake (first time only) then OnEnable, or OnDisable, for this object's behaviours and its active children's.
		internal void Broadcast(bool active) {
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.SetActive(active);
			foreach (var child in transform.children.ToList())
				if (child.gameObject.activeSelf)
					child.gameObject.Broadcast(active);
		}

		/// <summary>
		/// A missing method is skipped silently, unlike Unity's SendMessage, which by default logs
		/// an error when no component receives the message.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Call(methodName, value);
		}

		internal GameObject Copy(GameObject parent) {
			var copy = new GameObject(name + (parent == null ? "(Clone)" : ""), parent) { tag = tag, activeSelf = activeSelf };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (var component in components.Skip(1)) {
				var clone = (Component)component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (var child in transform.children)
				child.gameObject.Copy(copy);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public bool CompareTag(string tag) => gameObject.tag == tag;
	}

	public class MonoBehaviour : Component {
		internal static readonly List<Invocation> invocations = new();
		internal bool awoken, started;

		internal void SetActive(bool active) {
			if (active && !awoken) {
				awoken = true;
				Call("Awake");
			}
			Call(active ? "OnEnable" : "OnDisable");
		}

		// A message found by name, private ones too; its argument is passed when it takes one.
		internal void Call(string methodName, params object[] args) {
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
		}

		public static void print(object message) => Console.WriteLine(message);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			invocations.Add(new Invocation { behaviour = this, methodName = methodName, due = Time.time + time, repeatRate = repeatRate });

		public void CancelInvoke(string methodName) =>
			invocations.RemoveAll(i => i.behaviour == this && i.methodName == methodName);

		internal class Invocation {
			public MonoBehaviour behaviour;
			public string methodName;
			public float due, repeatRate;
		}
	}

	/// <summary>What Unity itself does between the scripts' calls: a new scene, and a frame.</summary>
	public static class Engine {
		public static void Clear() {
			GameObject.roots.Clear();
			MonoBehaviour.invocations.Clear();
			PlayerPrefs.values = null;
			Application.isQuitting = false;
			Time.time = 0;
		}

		public static void RunFrame() {
			Time.time += Time.deltaTime;
			var behaviours = GameObject.All().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var behaviour in behaviours.Where(b => !b.started && b.gameObject.activeInHierarchy)) {
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach (var behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy))
				behaviour.Call("Update");
			foreach (var invocation in MonoBehaviour.invocations.ToList())
				if (Time.time >= invocation.due && invocation.behaviour.gameObject.activeInHierarchy) {
					invocation.due += invocation.repeatRate;
					invocation.behaviour.Call(invocation.methodName);
				}
			Input.mouseUp = false;
			Input.keyDown = null;
		}
	}

	public static class Time {
		public static float time;
		/// <summary>
		/// A fixed step, unlike Unity, where deltaTime is measured anew each frame.
		/// </summary>
		public static float deltaTime = 0.05f;
	}

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) =>
			new(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	/// <summary>A rotation kept as its Euler angles, each normalised to 0..360.</summary>
	public record struct Quaternion(Vector3 eulerAngles) {
		public static Quaternion identity => default;
		public static Quaternion Euler(float x, float y, float z) => new(new Vector3(Wrap(x), Wrap(y), Wrap(z)));
		static float Wrap(float angle) => (angle % 360 + 360) % 360;
	}

	public class Transform : Component {
		internal Transform parent;
		internal readonly List<Transform> children = new();
		public Vector3 localPosition;
		public Vector3 localScale = new(1, 1, 1);
		public Quaternion localRotation;
		public Vector3 localEulerAngles => localRotation.eulerAngles;
		/// <summary>
		/// Sums local positions up through the parents and ignores rotation and scale, unlike
		/// Unity.
		/// </summary>
		public Vector3 position => parent == null ? localPosition : parent.position + localPosition;
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
	}

	public record struct Ray(Vector3 origin);

	public struct RaycastHit {
		public Transform transform;
		public Vector3 point;
	}

	/// <summary>An orthographic camera looking along z: one world unit is pixelsPerUnit pixels from its centre.</summary>
	public class Camera : Component {
		public const float pixelsPerUnit = 100;
		public static Camera main => Object.FindObjectOfType<Camera>();

		/// <summary>
		/// Screen points are offsets from the camera's centre at a fixed 100 pixels a unit. In
		/// Unity the screen origin is the bottom-left corner, and the scale follows the camera and
		/// screen size.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) =>
			new(new Vector3(position.x / pixelsPerUnit + transform.position.x, position.y / pixelsPerUnit + transform.position.y, transform.position.z));

		public Vector3 WorldToScreenPoint(Vector3 position) =>
			new((position.x - transform.position.x) * pixelsPerUnit, (position.y - transform.position.y) * pixelsPerUnit, 0);
	}

	public class BoxCollider : Component {
		public Vector3 size = new(1, 1, 1);
		/// <summary>
		/// Tests only x and y against the unscaled size, unlike Unity's box collider, which is
		/// three-dimensional and scales with its transform.
		/// </summary>
		internal bool Holds(Vector3 point) =>
			Math.Abs(point.x - transform.position.x) <= size.x / 2 && Math.Abs(point.y - transform.position.y) <= size.y / 2;
	}

	public static class Physics {
		/// <summary>Hits the active box under the ray that is nearest the camera.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			var box = GameObject.All().Select(g => g.GetComponent<BoxCollider>())
				.Where(b => b != null && b.Holds(ray.origin)).OrderBy(b => b.transform.position.z).FirstOrDefault();
			hit = new RaycastHit { transform = box?.transform, point = box == null ? default : ray.origin with { z = box.transform.position.z } };
			return box != null;
		}
	}

	public enum KeyCode { Escape }

	/// <summary>Input that the host sets; it lasts one frame.</summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseUp;
		public static KeyCode? keyDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static bool GetKeyDown(KeyCode key) => keyDown == key;
	}

	/// <summary>Kept in the file that PLAYERPREFS_FILE names (playerprefs.txt by default), read at first use.</summary>
	public static class PlayerPrefs {
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
		internal static Dictionary<string, int> values;

		static Dictionary<string, int> Values => values ??= File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new();

		public static int GetInt(string key) => Values.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => Values[key] = value;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
	}

	public static class Application {
		public static bool isQuitting;

		public static void OpenURL(string url) => Console.WriteLine("Application: open " + url);

		public static void Quit() {
			PlayerPrefs.Save();
			isQuitting = true;
			Console.WriteLine("Application: quit");
		}
	}

	public class WWW {
		public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
	}

	/// <summary>Signing in always answers yes; the best score is kept per board.</summary>
	public static class Social {
		static readonly Dictionary<string, long> scores = new();
		public static readonly LocalUser localUser = new();

		public static void ReportScore(long score, string board, Action<bool> callback) {
			scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
			callback(true);
		}

		public static void ShowLeaderboardUI() =>
			Console.WriteLine("Social: leaderboard " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));

		public class LocalUser {
			public void Authenticate(Action<bool> callback) {
				Console.WriteLine("Social: signed in");
				callback(true);
			}
		}
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class AudioClip : Object { }

	/// <summary>Keeps its clip, loop and mute; there is no sound device.</summary>
	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop, mute;
		public void Play() { }
	}
}
