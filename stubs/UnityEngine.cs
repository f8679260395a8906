// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members that src/, host/ and tests/ call. It runs the scripts for real: objects in a transform
// hierarchy, vector maths, ray casts against boxes, contacts that the start program begins and ends,
// coroutines and the frame loop. Nothing is drawn and no sound is heard: sounds, animations, scene
// loads, opened URLs and logs are printed, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Only null counts as false in this stub, whereas Unity's bool conversion is also false
		/// for a destroyed object.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only the flag changes here; Unity would also call OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		/// <summary>The first active object with that name, or with that path of names ("Wagon1/Parking").</summary>
		public static GameObject Find(string name)
		{
			var path = name.Split('/');
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && EndsWith(o.transform, path, path.Length - 1));
		}

		static bool EndsWith(Transform t, string[] path, int i)
		{
			return t != null && t.name == path[i] && (i == 0 || EndsWith(t.parent, path, i - 1));
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		/// <summary>Runs the IEnumerator method of that name, private ones too, up to its first yield.</summary>
		public void StartCoroutine(string methodName)
		{
			// Returns nothing in this stub, where Unity returns a Coroutine.
			Engine.StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.Members).Invoke(this, null));
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			// There is no scale in this stub, so positions ignore localScale, which Unity applies.
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public int childCount => children.Count;

		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z); }

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public override string ToString() { return $"({x:F2}, {y:F2}, {z:F2})"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		/// <summary>Degrees, applied about z, then x, then y.</summary>
		public static Quaternion Euler(float x, float y, float z) { return About(Vector3.up, y) * About(Vector3.right, x) * About(Vector3.forward, z); }

		static Quaternion About(Vector3 axis, float degrees)
		{
			float half = degrees * Mathf.Deg2Rad / 2, s = MathF.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
		}

		/// <summary>Faces along forward with y up; a zero vector gives identity.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			if (forward.magnitude < 1e-5f) return identity;
			Vector3 f = forward.normalized;
			return Euler(-MathF.Asin(f.y) * Mathf.Rad2Deg, MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
		}

		public Vector3 eulerAngles => new Vector3(
			Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
			Degrees(MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
			Degrees(MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));

		static float Degrees(float radians) { return (radians * Mathf.Rad2Deg + 360) % 360; }

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1, wa = 1 - t, wb = t;
			dot *= sign;
			if (dot < 0.9995f)
			{
				float angle = MathF.Acos(dot), sin = MathF.Sin(angle);
				wa = MathF.Sin((1 - t) * angle) / sin;
				wb = MathF.Sin(t * angle) / sin;
			}
			wb *= sign;
			var q = new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
			float length = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;

		public static float Clamp01(float value) { return Math.Clamp(value, 0, 1); }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		/// <summary>Lerp that takes the short way round 360 degrees.</summary>
		public static float LerpAngle(float a, float b, float t) { return a + (((b - a) % 360 + 540) % 360 - 180) * Clamp01(t); }
	}

	public struct Color
	{
		/// <summary>
		/// Gives a Color with nothing set, unlike Unity's red, which is (1, 0, 0, 1).
		/// </summary>
		public static Color red => new Color();
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Say("log: " + message); }

		/// <summary>
		/// Draws nothing here, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.All)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	/// <summary>A box of size around its object's position, along the world axes.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct Ray { }

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		/// <summary>The nearest active, enabled box that the ray enters within maxDistance; a box the ray starts inside is passed over.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			Vector3 d = direction.normalized;
			foreach (var box in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<BoxCollider>()).Where(c => c.enabled))
			{
				Vector3 centre = box.transform.position;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float low = centre[i] - box.size[i] / 2 - origin[i], high = centre[i] + box.size[i] / 2 - origin[i];
					if (MathF.Abs(d[i]) < 1e-6f)
					{
						if (low > 0 || high < 0) near = float.PositiveInfinity;
						continue;
					}
					near = MathF.Max(near, MathF.Min(low / d[i], high / d[i]));
					far = MathF.Min(far, MathF.Max(low / d[i], high / d[i]));
				}
				if (near > 0 && near <= far && near <= maxDistance && (hit.collider == null || near < hit.distance))
					hit = new RaycastHit { collider = box, point = origin + d * near, distance = near };
			}
			return hit.collider != null;
		}
	}

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Rigidbody : Component
	{
		/// <summary>
		/// Nothing here moves a body; these fields are only stored, where Unity simulates gravity
		/// and forces.
		/// </summary>
		public bool isKinematic;
		public float mass = 1, drag;
		public RigidbodyInterpolation interpolation;
	}

	public class Light : Behaviour { }

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000;

		/// <summary>The active object tagged "MainCamera".</summary>
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float pitch = 1;

		public void Play() { Engine.Say("sound: " + name); }

		public void PlayOneShot(AudioClip clip) { Engine.Say("sound: " + clip.name); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void Play(string clip) { Engine.Say("animation: " + name + " " + clip); }

		/// <summary>
		/// A clip with no state gets a new one in this stub, unlike Unity, which gives null.
		/// </summary>
		public AnimationState this[string clip] => states.TryGetValue(clip, out var s) ? s : states[clip] = new AnimationState();
	}

	public class Sprite : Object { }

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes, where Unity reports the real screen.
		/// </summary>
		public static int width = 800, height = 480, sleepTimeout;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		/// <summary>Stand-in only: a key pressed now is down during the next frame.</summary>
		public static void PressKey(KeyCode key) { pressed.Add(key); }

		internal static void NextFrame()
		{
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
		}
	}

	public static class Time
	{
		public static float deltaTime, timeScale = 1;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		/// <summary>Stand-in only: what is stored, for the start program to print.</summary>
		public static readonly SortedDictionary<string, object> stored = new SortedDictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { return stored.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return stored.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return stored.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { stored[key] = value; }
		public static void SetFloat(string key, float value) { stored[key] = value; }
		public static void SetString(string key, string value) { stored[key] = value; }
	}

	public static class Application
	{
		public static int loadedLevel => Engine.loadedLevel;

		public static void LoadLevel(string name) { Engine.Load(name); }

		public static void LoadLevel(int index) { Engine.Load(index); }

		public static void OpenURL(string url) { Engine.Say("url: " + url); }

		public static void Quit()
		{
			Engine.quit = true;
			Engine.Say("quit");
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Stand-in only: the engine's own loop. The start program registers the scenes in build order,
	/// each as code that creates its objects, and runs the frames; it begins and ends the contacts.
	/// </summary>
	public static class Engine
	{
		internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>The loaded scene's objects.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static int loadedLevel { get; private set; }
		public static bool quit;
		static (string name, Action build)[] scenes;
		static int pending = -1;
		static double clock;
		static readonly List<(Collider a, Collider b)> contacts = new List<(Collider, Collider)>();
		static readonly List<Routine> routines = new List<Routine>();

		class Routine
		{
			public IEnumerator steps;
			public double until;
		}

		public static string sceneName => scenes[loadedLevel].name;

		/// <summary>Starts a run: nothing stored, full volume, normal time, and scene 0 loaded.</summary>
		public static void Boot(params (string name, Action build)[] buildOrder)
		{
			scenes = buildOrder;
			PlayerPrefs.stored.Clear();
			AudioListener.volume = Time.timeScale = 1;
			quit = false;
			pending = -1;
			Open(0);
		}

		internal static void Load(string name)
		{
			int index = Array.FindIndex(scenes, s => s.name == name);
			if (index < 0) Say("no scene: " + name);
			else Load(index);
		}

		internal static void Load(int index) { pending = index; }

		static void Open(int index)
		{
			objects.Clear();
			contacts.Clear();
			routines.Clear();
			loadedLevel = index;
			Say("scene: " + sceneName);
			scenes[index].build();
		}

		/// <summary>Awake, Start, FixedUpdate, OnTriggerStay, Update, coroutines, LateUpdate, then a pending load; true where a scene was loaded.</summary>
		public static bool Frame(float step)
		{
			Time.deltaTime = step * Time.timeScale;
			clock += Time.deltaTime;
			Input.NextFrame();
			var scripts = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
			foreach (var s in scripts.Where(s => !s.awoken && s.gameObject.activeInHierarchy))
			{
				s.awoken = true;
				// OnEnable and OnDisable are never called in this stub, unlike Unity.
				Call(s, "Awake");
			}
			foreach (var s in scripts.Where(s => s.awoken && !s.started && s.isActiveAndEnabled))
			{
				s.started = true;
				Call(s, "Start");
			}
			// Runs once per frame here, where Unity may run FixedUpdate zero or several times per
			// frame on its own timestep.
			Run(scripts, "FixedUpdate");
			foreach (var (a, b) in contacts.ToList())
				if ((a.isTrigger || b.isTrigger) && a.isActiveAndEnabled && b.isActiveAndEnabled) Contact(a, b, "OnTriggerStay");
			Run(scripts, "Update");
			foreach (var r in routines.ToList())
				if (clock >= r.until - 1e-4) Step(r);
			Run(scripts, "LateUpdate");
			if (pending < 0) return false;
			int index = pending;
			pending = -1;
			Open(index);
			return true;
		}

		static void Run(List<MonoBehaviour> scripts, string method)
		{
			foreach (var s in scripts)
				if (s.started && s.isActiveAndEnabled) Call(s, method);
		}

		static void Call(MonoBehaviour script, string method, object argument = null)
		{
			MethodInfo m = script.GetType().GetMethod(method, Members);
			if (m == null) return;
			try { m.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { argument }); }
			catch (TargetInvocationException e) { Say("error: " + script.GetType().Name + "." + method + ": " + e.InnerException.Message); }
		}

		internal static void StartCoroutine(IEnumerator steps)
		{
			var r = new Routine { steps = steps };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			if (!r.steps.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			r.until = clock + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
		}

		/// <summary>
		/// Begins a contact between two objects' colliders: OnTriggerEnter with the other's collider when
		/// either is a trigger, else OnCollisionEnter. False where either has no collider.
		/// </summary>
		public static bool Touch(GameObject a, GameObject b)
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if (ca == null || cb == null) return false;
			// No Rigidbody is needed here, where Unity reports contacts only when one of the pair
			// has one.
			contacts.Add((ca, cb));
			Contact(ca, cb, ca.isTrigger || cb.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
			return true;
		}

		/// <summary>Ends a contact that Touch began; false where there is none.</summary>
		public static bool Part(GameObject a, GameObject b)
		{
			int i = contacts.FindIndex(c => c.a.gameObject == a && c.b.gameObject == b || c.a.gameObject == b && c.b.gameObject == a);
			if (i < 0) return false;
			var (ca, cb) = contacts[i];
			contacts.RemoveAt(i);
			if (ca.isTrigger || cb.isTrigger) Contact(ca, cb, "OnTriggerExit");
			return true;
		}

		/// <summary>To the scripts of both objects, disabled ones too, as the engine sends them.</summary>
		static void Contact(Collider a, Collider b, string method)
		{
			foreach (var (self, other) in new[] { (a, b), (b, a) })
				foreach (var s in self.gameObject.GetComponents<MonoBehaviour>())
					Call(s, method, method == "OnCollisionEnter" ? new Collision { collider = other } : (object)other);
		}

		internal static void Say(string line) { Console.WriteLine(line); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		/// <summary>
		/// Set as given, where Unity clamps it to the slider's range (0 to 1 by default) and raises
		/// onValueChanged.
		/// </summary>
		public float value;
	}

	public class Image : Behaviour
	{
		public Sprite overrideSprite;
	}

	public class Button : Behaviour
	{
		public Image image => GetComponent<Image>();
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.Load(sceneName); }
	}
}
