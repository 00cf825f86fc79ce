// Stand-in for the Unity engine (UnityEngine, with SceneManagement, Events and SocialPlatforms.GameCenter):
// the objects, components and messages that the game's scripts call, and the engine's small host side
// (Engine) that builds scenes, runs frames and delivers Awake, OnEnable, Start, Update, invokes, OnDisable,
// OnBecameVisible and collisions. Unity is not rebuilt: nothing is drawn, the only physics is gravity, and
// sounds, ads and platform calls are only recorded; Debug.Log and the logged calls print to standard output.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Like Unity's objects, a destroyed one compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = ReferenceEquals (a, null) || a.destroyed;
			bool bNull = ReferenceEquals (b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate (original, position, rotation); }
		public static void Destroy (Object obj) { Engine.pendingDestroy.Add (obj); }

		public static void DontDestroyOnLoad (Object target)
		{
			// A component or child given here has its whole root object kept, unlike Unity, which
			// accepts only root objects and their components and logs a warning for any other.
			Transform root = target is GameObject go ? go.transform : ((Component) target).transform;
			while (root.parent != null) root = root.parent;
			root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, keep;

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform { get { return (Transform) components [0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy && !Engine.loading) Engine.Activate (this, value, true);
		}

		public T GetComponent<T> () where T : class { return (T) (object) GetComponent (typeof (T)); }
		public Component GetComponent (Type type) { return components.FirstOrDefault (c => type.IsInstanceOfType (c) && !c.destroyed); }
		public T[] GetComponents<T> () where T : class { return components.Where (c => !c.destroyed).OfType<T> ().ToArray (); }
		public T AddComponent<T> () where T : Component { return (T) AddComponent (typeof (T)); }

		public Component AddComponent (Type type)
		{
			var component = (Component) Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			if (component is MonoBehaviour behaviour && activeInHierarchy && !Engine.loading) Engine.Wake (behaviour);
			return component;
		}

		// Calls the named method on every script of this object, as Unity's SendMessage does.
		public void SendMessage (string methodName, object value)
		{
			// An object with no script that has the method gets nothing here and no error is
			// raised, whereas Unity's SendMessage by default requires a receiver and logs an error
			// without one.
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour> ()) Engine.Call (behaviour, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }
		internal virtual Component Clone () { return (Component) MemberwiseClone (); }
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// The world position is the parent's position plus localPosition, so the parent's
			// rotation and scale are ignored here, unlike Unity, where they turn and stretch the
			// offset.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// Keeps the world position, as Unity does when a parent is set.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null) value.children.Add (this);
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }

		internal override Component Clone ()
		{
			var copy = (Transform) base.Clone ();
			copy.parentTransform = null;
			copy.children = new List<Transform> ();
			return copy;
		}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour behaviour && behaviour.awoken && gameObject.activeInHierarchy) Engine.Call (behaviour, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Invokes wait on scaled time: at Time.timeScale 0 they do not come due.
		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, 0f); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { Engine.invokes.Add (new Engine.Pending { target = this, method = methodName, due = Time.time + time, rate = repeatRate }); }

		public void CancelInvoke (string methodName)
		{
			foreach (Engine.Pending pending in Engine.invokes) if (pending.target == this && pending.method == methodName) pending.done = true;
		}
	}

	/// <summary>
	/// The host side of the engine: scene builders by name, loading, and the frame loop.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Pending> invokes = new List<Pending> ();
		internal static readonly List<Object> pendingDestroy = new List<Object> ();
		private static readonly List<(int frame, Action action)> later = new List<(int, Action)> ();
		private static int frames;
		private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal static bool loading;
		private static string pendingScene;

		/// <summary>The loaded scene's name.</summary>
		public static string sceneName { get; private set; }
		/// <summary>How many scenes were loaded.</summary>
		public static int loads { get; private set; }
		/// <summary>What the scripts threw; Unity logs it and goes on, and so does this.</summary>
		public static readonly List<Exception> errors = new List<Exception> ();

		internal class Pending
		{
			public MonoBehaviour target;
			public string method;
			public float due, rate;
			public bool done;
		}

		public static void AddScene (string name, Action build) { builders [name] = build; }

		/// <summary>Runs the action at the start of a frame that many seconds on, as an outside answer.</summary>
		public static void Later (float seconds, Action action) { later.Add ((frames + (int) Math.Ceiling (seconds / FrameTime), action)); }

		/// <summary>Every live object, in the order they were made.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.ToList (); } }

		/// <summary>Ends what runs and starts the clock, the random numbers and the input anew.</summary>
		public static void Reset ()
		{
			foreach (GameObject go in objects.Where (o => o.transform.parent == null).ToList ()) DestroyTree (go);
			invokes.Clear ();
			pendingDestroy.Clear ();
			later.Clear ();
			errors.Clear ();
			pendingScene = null;
			Time.Reset ();
			Random.Reset ();
			Input.Clear ();
			AudioListener.volume = 1f;
			Application.Reset ();
			Social.localUser.authenticated = false;
		}

		internal static void LoadScene (string name) { pendingScene = name; }

		/// <summary>Destroys all but the kept objects and builds the named scene, then wakes its objects.</summary>
		public static void Load (string name)
		{
			pendingScene = null;
			foreach (GameObject go in objects.Where (o => o.transform.parent == null && !o.keep).ToList ()) DestroyTree (go);
			sceneName = name;
			loads++;
			int first = objects.Count;
			loading = true;
			try { builders [name] (); } finally { loading = false; }
			foreach (GameObject go in objects.Skip (first).ToList ())
				if (go.activeInHierarchy) foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour> ()) Wake (behaviour);
		}

		public static void Frame ()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			frames++;
			foreach (var answer in later.Where (a => a.frame <= frames).ToList ())
			{
				later.Remove (answer);
				try { answer.action (); } catch (Exception e) { Report (e); }
			}
			foreach (MonoBehaviour behaviour in Behaviours ())
				if (!behaviour.started && behaviour.awoken && behaviour.isActiveAndEnabled) { behaviour.started = true; Call (behaviour, "Start"); }
			foreach (MonoBehaviour behaviour in Behaviours ())
				if (behaviour.started && !behaviour.destroyed && behaviour.isActiveAndEnabled) Call (behaviour, "Update");
			RunInvokes ();
			foreach (GameObject go in objects.ToList ())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				go.GetComponent<Animator> ()?.Advance (Time.deltaTime);
				Rigidbody2D body = go.GetComponent<Rigidbody2D> ();
				// Only bodies with nonzero gravityScale move, under gravity alone, and no contacts
				// are detected; in Unity a body with gravityScale 0 still moves by its velocity,
				// and collisions come from the physics engine rather than from calls to Collide.
				if (body != null && body.gravityScale != 0)
				{
					body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
					go.transform.position = go.transform.position + (Vector3) body.velocity * Time.deltaTime;
				}
				SpriteRenderer renderer = go.GetComponent<SpriteRenderer> ();
				// OnBecameVisible goes out once, in the first frame an enabled renderer's object
				// is active, with no camera involved; Unity sends it when some camera first sees
				// the renderer, and again each time it becomes visible after being unseen.
				if (renderer != null && renderer.enabled && !renderer.drawn)
				{
					renderer.drawn = true;
					foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour> ()) Call (behaviour, "OnBecameVisible");
				}
			}
			foreach (Object obj in pendingDestroy.ToList ())
			{
				if (obj is GameObject go) DestroyTree (go);
				else if (obj is Component component) DestroyComponent (component);
			}
			pendingDestroy.Clear ();
			Input.Clear ();
			if (pendingScene != null) Load (pendingScene);
		}

		/// <summary>
		/// Two objects collide: each one's scripts get OnCollisionEnter2D with the other. As in Unity, a
		/// collider on a child of a body counts as the body's, so the objects here are the bodies.
		/// </summary>
		public static void Collide (GameObject a, GameObject b)
		{
			foreach (MonoBehaviour behaviour in a.GetComponents<MonoBehaviour> ()) Call (behaviour, "OnCollisionEnter2D", new Collision2D (b));
			foreach (MonoBehaviour behaviour in b.GetComponents<MonoBehaviour> ()) Call (behaviour, "OnCollisionEnter2D", new Collision2D (a));
		}

		private static List<MonoBehaviour> Behaviours ()
		{
			return objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
		}

		private static void RunInvokes ()
		{
			while (true)
			{
				Pending next = invokes.Where (p => !p.done && p.due <= Time.time).OrderBy (p => p.due).FirstOrDefault ();
				if (next == null) break;
				if (next.rate > 0) next.due += next.rate; else next.done = true;
				if (next.target == null) next.done = true; else Call (next.target, next.method);
			}
			invokes.RemoveAll (p => p.done);
		}

		internal static void Wake (MonoBehaviour behaviour)
		{
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Call (behaviour, "Awake");
			}
			if (behaviour.enabled && !behaviour.destroyed) Call (behaviour, "OnEnable");
		}

		// Sends Awake/OnEnable or OnDisable through an object and the children that follow its state.
		internal static void Activate (GameObject go, bool active, bool root)
		{
			if (!root && !go.active) return;
			foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour> ())
			{
				if (active) Wake (behaviour);
				else if (behaviour.awoken && behaviour.enabled) Call (behaviour, "OnDisable");
			}
			foreach (Transform child in go.transform.children.ToList ()) Activate (child.gameObject, active, false);
		}

		private static void DestroyTree (GameObject go)
		{
			if (go.destroyed) return;
			if (go.activeInHierarchy)
				foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour> ())
					if (behaviour.awoken && behaviour.enabled) Call (behaviour, "OnDisable");
			foreach (Transform child in go.transform.children.ToList ()) DestroyTree (child.gameObject);
			go.transform.parent?.children.Remove (go.transform);
			foreach (Component component in go.components) component.destroyed = true;
			go.destroyed = true;
			objects.Remove (go);
		}

		private static void DestroyComponent (Component component)
		{
			if (component.destroyed) return;
			if (component is MonoBehaviour behaviour && behaviour.awoken && behaviour.isActiveAndEnabled) Call (behaviour, "OnDisable");
			component.destroyed = true;
			component.gameObject.components.Remove (component);
		}

		internal static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component) original).gameObject;
			var map = new Dictionary<Object, Object> ();
			GameObject copy = CloneTree (source, source.name + "(Clone)", map);
			// References inside the copy point at the copy, as Unity's Instantiate leaves them.
			foreach (Component component in map.Values.OfType<Component> ())
				for (Type type = component.GetType (); type != typeof (Component); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (typeof (Object).IsAssignableFrom (field.FieldType) && field.GetValue (component) is Object value && map.TryGetValue (value, out Object mapped))
							field.SetValue (component, mapped);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy && !loading) Activate (copy, true, true);
			return map [original];
		}

		private static GameObject CloneTree (GameObject source, string name, Dictionary<Object, Object> map)
		{
			var copy = new GameObject (name) { active = source.active };
			copy.components.Clear ();
			map [source] = copy;
			foreach (Component component in source.components)
			{
				Component clone = component.Clone ();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
				copy.components.Add (clone);
				map [component] = clone;
			}
			foreach (Transform child in source.transform.children)
			{
				Transform childCopy = CloneTree (child.gameObject, child.name, map).transform;
				childCopy.parent = copy.transform;
				childCopy.localPosition = child.localPosition;
			}
			return copy;
		}

		internal static void Call (MonoBehaviour behaviour, string methodName, object argument = null)
		{
			Type type = behaviour.GetType ();
			if (!methods.TryGetValue ((type, methodName), out MethodInfo method))
				methods [(type, methodName)] = method = type.GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return;
			try
			{
				method.Invoke (behaviour, method.GetParameters ().Length == 0 ? null : new [] { argument });
			}
			catch (TargetInvocationException e)
			{
				Report (e.InnerException);
			}
		}

		private static void Report (Exception e)
		{
			errors.Add (e);
			Console.Error.WriteLine (e);
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion
	{
		/// <summary>
		/// Only w is stored, so no rotation can be held, while Unity's Quaternion also has x, y and
		/// z.
		/// </summary>
		public float w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color clear { get { return new Color (0, 0, 0, 0); } }

		public static Color Lerp (Color a, Color b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			return new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public static implicit operator Color (Color32 c) { return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32 (byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Abs (float f) { return Math.Abs (f); }
		public static int Max (int a, int b) { return Math.Max (a, b); }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		/// <summary>
		/// deltaTime and time change only in Engine.Frame, by a fixed 1/60 s times timeScale,
		/// unlike Unity's measured frame times.
		/// </summary>
		public static float deltaTime, time;
		internal static void Reset () { timeScale = 1f; deltaTime = 0f; time = 0f; }
	}

	/// <summary>Random numbers from the same seed at every start, so the same input plays the same game.</summary>
	public static class Random
	{
		private static System.Random random = new System.Random (0);
		internal static void Reset () { random = new System.Random (0); }
		public static int Range (int min, int max) { return max <= min ? min : random.Next (min, max); }
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned, while Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range (float min, float max) { return min + (float) random.NextDouble () * (max - min); }
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Input for one frame, set by the host before the frame runs.</summary>
	public static class Input
	{
		private static readonly List<Touch> touches = new List<Touch> ();
		private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int index) { return touches [index]; }
		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains (key); }
		public static void SetTouch (Vector2 position, TouchPhase phase) { touches.Add (new Touch { position = position, phase = phase }); }
		public static void PressKey (KeyCode key) { keysDown.Add (key); }
		internal static void Clear () { touches.Clear (); keysDown.Clear (); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here, not the real display size that Unity reports.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public enum RuntimePlatform { Android, IPhonePlayer, tvOS }
	public enum SystemLanguage { English }

	public static class Application
	{
		public static int targetFrameRate;
		/// <summary>Android unless the host says otherwise.</summary>
		public static RuntimePlatform platform;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		/// <summary>Where PlayerPrefs and saved files go: a folder under the user's local application data.</summary>
		public static string persistentDataPath = DefaultDataPath ();
		/// <summary>Set once the game asked to quit.</summary>
		public static bool quitRequested;

		/// <summary>
		/// Only logs the address; no browser is opened.
		/// </summary>
		public static void OpenURL (string url) { Debug.Log ("Application.OpenURL: " + url); }

		public static void Quit ()
		{
			// Only sets a flag and logs it; the frame loop keeps running, unlike a Unity player,
			// which shuts down.
			quitRequested = true;
			Debug.Log ("Application.Quit");
		}

		private static string DefaultDataPath ()
		{
			return Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "whale-runner");
		}

		internal static void Reset ()
		{
			platform = RuntimePlatform.Android;
			quitRequested = false;
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	/// <summary>Saved values, kept in a file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, string> values = new Dictionary<string, string> ();
		private static string loadedFrom;

		private static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"); } }

		private static Dictionary<string, string> Values ()
		{
			if (loadedFrom != FilePath)
			{
				loadedFrom = FilePath;
				values.Clear ();
				if (File.Exists (FilePath))
					foreach (string line in File.ReadAllLines (FilePath))
					{
						int tab = line.IndexOf ('\t');
						// Each line is a key, a tab and a value, split at the first tab, so a key
						// that holds a tab comes back cut short after a reload, unlike Unity,
						// which keeps the key whole.
						if (tab > 0) values [line.Substring (0, tab)] = line.Substring (tab + 1);
					}
			}
			return values;
		}

		private static void Set (string key, string value)
		{
			Values () [key] = value;
			Directory.CreateDirectory (Application.persistentDataPath);
			// Every set rewrites the file at once, while Unity writes to disk only on
			// PlayerPrefs.Save or when the application quits.
			File.WriteAllLines (FilePath, values.Select (v => v.Key + "\t" + v.Value));
		}

		private static string Get (string key) { return Values ().TryGetValue (key, out string value) ? value : null; }

		public static int GetInt (string key) { return int.TryParse (Get (key), out int value) ? value : 0; }
		public static void SetInt (string key, int value) { Set (key, value.ToString (CultureInfo.InvariantCulture)); }
		public static float GetFloat (string key) { return float.TryParse (Get (key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0f; }
		public static void SetFloat (string key, float value) { Set (key, value.ToString (CultureInfo.InvariantCulture)); }
		public static string GetString (string key) { return Get (key) ?? string.Empty; }
		/// <summary>
		/// Newlines in the value become spaces so that each entry stays on one line; Unity stores
		/// the string unchanged.
		/// </summary>
		public static void SetString (string key, string value) { Set (key, value.Replace ('\n', ' ')); }

		public static void DeleteAll ()
		{
			Values ().Clear ();
			if (File.Exists (FilePath)) File.Delete (FilePath);
		}
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public bool loop;
		/// <summary>
		/// Play and Stop do nothing and record nothing, so no sound is heard or logged.
		/// </summary>
		public void Play () { }
		public void Stop () { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public float orthographicSize = 5f;
		public float aspect { get { return Screen.width / (float) Screen.height; } }
		/// <summary>The first enabled camera on an active object.</summary>
		public static Camera main { get { return Engine.Objects.Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.isActiveAndEnabled); } }
	}

	public class Canvas : Behaviour { }

	public class Sprite : Object
	{
		public Sprite (string name) { this.name = name; }
	}

	public class Renderer : Behaviour
	{
		internal bool drawn;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1f;
		/// <summary>
		/// Internal here, so scripts cannot set it, as they can Unity's public
		/// Rigidbody2D.velocity.
		/// </summary>
		internal Vector2 velocity;
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }
	public class CircleCollider2D : Collider2D { }

	public class Collision2D
	{
		public Collision2D (GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Texture2D : Object
	{
		private readonly int width, height;
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// Copies nothing, unlike Unity, which reads the screen's pixels into the texture.
		/// </summary>
		public void ReadPixels (Rect source, int destX, int destY) { }
		public void Apply () { }

		/// <summary>Nothing is drawn here, so the picture is a blank (transparent) PNG of the texture's size.</summary>
		public byte[] EncodeToPNG ()
		{
			var pixels = new MemoryStream ();
			using (var zlib = new ZLibStream (pixels, CompressionLevel.Fastest, true))
			{
				var row = new byte [1 + width * 4];
				for (int y = 0; y < height; y++) zlib.Write (row, 0, row.Length);
			}
			var header = new byte [13];
			BinaryPrimitives.WriteInt32BigEndian (header, width);
			BinaryPrimitives.WriteInt32BigEndian (header.AsSpan (4), height);
			header [8] = 8;
			header [9] = 6;
			var png = new MemoryStream ();
			png.Write (new byte [] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk (png, "IHDR", header);
			Chunk (png, "IDAT", pixels.ToArray ());
			Chunk (png, "IEND", new byte [0]);
			return png.ToArray ();
		}

		private static void Chunk (Stream png, string type, byte[] data)
		{
			byte[] body = Encoding.ASCII.GetBytes (type).Concat (data).ToArray ();
			var number = new byte [4];
			BinaryPrimitives.WriteInt32BigEndian (number, data.Length);
			png.Write (number);
			png.Write (body);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			BinaryPrimitives.WriteUInt32BigEndian (number, ~crc);
			png.Write (number);
		}
	}

	/// <summary>
	/// An animator asset: the default state and, per trigger, the state it leads to and how long that
	/// state lasts before the animator is back in the default state.
	/// </summary>
	public class RuntimeAnimatorController : Object
	{
		internal readonly string defaultState;
		internal readonly Dictionary<string, (string state, float seconds)> triggers = new Dictionary<string, (string, float)> ();
		public RuntimeAnimatorController (string name, string defaultState) { this.name = name; this.defaultState = defaultState; }

		public RuntimeAnimatorController Add (string trigger, string state, float seconds)
		{
			triggers [trigger] = (state, seconds);
			return this;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName (string name) { return name == state; }
	}

	public class Animator : Behaviour
	{
		internal Dictionary<string, object> parameters = new Dictionary<string, object> ();
		private RuntimeAnimatorController controller;
		private string state;
		private float timeLeft;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return controller; }
			set
			{
				controller = value;
				state = value?.defaultState;
			}
		}

		public void SetBool (string name, bool value) { parameters [name] = value; }
		public void SetInteger (string name, int value) { parameters [name] = value; }

		public void SetTrigger (string name)
		{
			// The state changes at this very call and the flag stays true, whereas Unity changes
			// state at the next animator update and resets a trigger once a transition uses it.
			parameters [name] = true;
			if (controller != null && controller.triggers.TryGetValue (name, out var next))
			{
				state = next.state;
				timeLeft = next.seconds;
			}
		}

		/// <summary>
		/// layerIndex is ignored, so every layer reports the same single state.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) { return new AnimatorStateInfo { state = state }; }

		internal void Advance (float deltaTime)
		{
			if (!enabled || controller == null || state == controller.defaultState) return;
			timeLeft -= deltaTime;
			if (timeLeft <= 0) state = controller.defaultState;
		}

		internal override Component Clone ()
		{
			var copy = (Animator) base.Clone ();
			copy.parameters = new Dictionary<string, object> (parameters);
			return copy;
		}
	}

	/// <summary>Android's Java bridge: records each call in the log.</summary>
	public class AndroidJavaObject : IDisposable
	{
		private readonly string className;
		public AndroidJavaObject (string className) { this.className = className; }
		public void Call (string methodName, params object[] args) { Debug.Log ("AndroidJava " + className + "." + methodName + "(" + string.Join (", ", args) + ")"); }
		public void Dispose () { }
		public override string ToString () { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		private readonly string className;
		public AndroidJavaClass (string className) : base (className) { this.className = className; }
		/// <summary>
		/// No field is read; the result is a new object named by the class and field names joined
		/// with a dot.
		/// </summary>
		public T GetStatic<T> (string fieldName) { return (T) (object) new AndroidJavaObject (className + "." + fieldName); }

		public T CallStatic<T> (string methodName, params object[] args)
		{
			Call (methodName, args);
			// The Java method's real result is never obtained; a new object named after the class
			// is returned instead.
			return (T) (object) new AndroidJavaObject (className);
		}
	}

	/// <summary>The social platform: the local user signs in, and each report is logged and succeeds.</summary>
	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser ();

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			Debug.Log ("Social.ReportScore " + board + ": " + score);
			callback (true);
		}

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log ("Social.ReportProgress " + achievementID + ": " + progress);
			callback (true);
		}

		public static void ShowLeaderboardUI () { Debug.Log ("Social.ShowLeaderboardUI"); }
		public static void ShowAchievementsUI () { Debug.Log ("Social.ShowAchievementsUI"); }

		public class LocalUser
		{
			public bool authenticated;

			public void Authenticate (Action<bool> callback)
			{
				authenticated = true;
				callback (true);
			}
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		private readonly List<UnityAction> calls = new List<UnityAction> ();
		public void AddListener (UnityAction call) { calls.Add (call); }
		public void Invoke () { foreach (UnityAction call in calls.ToList ()) call (); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene is loaded at the end of the frame.</summary>
		public static void LoadScene (string sceneName) { Engine.LoadScene (sceneName); }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
		public static void ShowDefaultAchievementCompletionBanner (bool value) { Debug.Log ("GameCenter: achievement banner " + (value ? "on" : "off")); }
	}
}
