// Stand-in for the Unity engine (UnityEngine), which cannot run here: a plain engine written from the
// game's own calls. Objects, components and their messages, coroutines, transforms, PlayerPrefs in
// memory, scene loads handed to the host's scene builder, and Engine, the stand-in's own frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o == null); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Only public fields are copied, through CopyFields, so a private [SerializeField] field
		/// keeps its default in the copy, unlike Unity; while a scene is being built, Awake and
		/// OnEnable wait until the build ends instead of running at once.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Engine.Clone(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					Engine.CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.transform.localPosition = position;
			copy.transform.rotation = rotation;
			if (!Engine.loading) Engine.Activate(copy);
			return map[original];
		}
		public static void Destroy(Object obj) { if (obj != null && !Engine.toDestroy.Contains(obj)) Engine.toDestroy.Add(obj); }
		public static void DestroyObject(Object obj) { Destroy(obj); }
		/// <summary>
		/// Unity keeps only root objects and warns otherwise; this marks the root of the given
		/// object's hierarchy instead, so the whole hierarchy survives loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			Transform t = (obj as GameObject ?? ((Component)obj).gameObject).transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.keep = true;
		}
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var g in Engine.objects)
				if (g.activeInHierarchy)
					foreach (var c in g.components) if (c is T found) return found;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, keep;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == active) return;
			bool was = activeInHierarchy;
			active = value;
			Engine.ActiveChanged(this, was);
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (!Engine.loading && activeInHierarchy && c is MonoBehaviour m) Engine.Wake(m);
			return c;
		}
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (var m in components.OfType<MonoBehaviour>().ToArray())
				if (Engine.FindMethod(m.GetType(), methodName) != null)
				{
					received = true;
					if (Engine.Call(m, methodName, value) is IEnumerator e) Engine.StartRoutine(m, e, methodName);
				}
			if (!received) Engine.Log("SendMessage " + methodName + " has no receiver!");
		}
		/// <summary>
		/// Matches the name alone, so a path with '/' never matches here, unlike Unity, which
		/// searches it as a path.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (value == isEnabled) return;
				isEnabled = value;
				if (this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy) Engine.Call(m, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = Engine.FindMethod(GetType(), methodName);
			if (method == null)
			{
				Engine.Log("Coroutine '" + methodName + "' couldn't be started: " + GetType().Name + " has no such method");
				return null;
			}
			return Engine.StartRoutine(this, (IEnumerator)method.Invoke(this, null), methodName);
		}
		/// <summary>
		/// Any routine with this name stops, including one started by Invoke, which in Unity only
		/// CancelInvoke stops.
		/// </summary>
		public void StopCoroutine(string methodName)
		{
			foreach (var r in Engine.routines) if (r.owner == this && r.name == methodName) r.done = true;
		}
		public void Invoke(string methodName, float time)
		{
			if (Engine.FindMethod(GetType(), methodName) == null)
				Engine.Log("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
			else
				Engine.StartRoutine(this, InvokeAfter(methodName, time), methodName);
		}
		IEnumerator InvokeAfter(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Call(this, methodName, null);
		}
		public static void print(object message) { Engine.Log(message + ""); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// Parent rotation and scale are ignored: world position is the parent's position plus
		/// localPosition, and rotation is never combined with the parent's, unlike Unity.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				bool was = gameObject.activeInHierarchy;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
				Engine.ActiveChanged(gameObject, was);
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
				if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
			return t;
		}
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}
		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}
		// The rotation whose z axis is forward and whose y axis lies towards upwards.
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 c = forward.normalized, a = Vector3.Cross(upwards, c).normalized, b = Vector3.Cross(c, a);
			float trace = a.x + b.y + c.z;
			if (trace > 0f)
			{
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				return new Quaternion((b.z - c.y) / s, (c.x - a.z) / s, (a.y - b.x) / s, 0.25f * s);
			}
			if (a.x > b.y && a.x > c.z)
			{
				float s = (float)Math.Sqrt(1f + a.x - b.y - c.z) * 2f;
				return new Quaternion(0.25f * s, (b.x + a.y) / s, (c.x + a.z) / s, (b.z - c.y) / s);
			}
			if (b.y > c.z)
			{
				float s = (float)Math.Sqrt(1f + b.y - a.x - c.z) * 2f;
				return new Quaternion((b.x + a.y) / s, 0.25f * s, (c.y + b.z) / s, (c.x - a.z) / s);
			}
			float t = (float)Math.Sqrt(1f + c.z - a.x - b.y) * 2f;
			return new Quaternion((c.x + a.z) / t, (c.y + b.z) / t, 0.25f * t, (a.y - b.x) / t);
		}
		public static Quaternion operator *(Quaternion p, Quaternion q)
		{
			return new Quaternion(p.w * q.x + p.x * q.w + p.y * q.z - p.z * q.y,
				p.w * q.y + p.y * q.w + p.z * q.x - p.x * q.z,
				p.w * q.z + p.z * q.w + p.x * q.y - p.y * q.x,
				p.w * q.w - p.x * q.x - p.y * q.y - p.z * q.z);
		}
		/// <summary>
		/// Normalizes q first and returns v unchanged for a near-zero quaternion; Unity's operator
		/// uses the components as they are.
		/// </summary>
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			if (n < 1e-6f) return v;
			float x = q.x / n, y = q.y / n, z = q.z / n, w = q.w / n;
			return new Vector3((1 - 2 * (y * y + z * z)) * v.x + 2 * (x * y - w * z) * v.y + 2 * (x * z + w * y) * v.z,
				2 * (x * y + w * z) * v.x + (1 - 2 * (x * x + z * z)) * v.y + 2 * (y * z - w * x) * v.z,
				2 * (x * z - w * y) * v.x + 2 * (y * z + w * x) * v.y + (1 - 2 * (x * x + y * y)) * v.z);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 1, so each run gives the same sequence, unlike Unity's varying seed; the
		/// float Range never returns max, which Unity's includes.
		/// </summary>
		internal static System.Random generator = new System.Random(1);
		public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory and lost when the process ends, unlike Unity, which saves to disk; only
		/// ints are supported.
		/// </summary>
		internal static SortedDictionary<string, int> ints = new SortedDictionary<string, int>();
		public static IEnumerable<KeyValuePair<string, int>> All { get { return ints; } }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static int GetInt(string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static void DeleteAll() { ints.Clear(); }
	}

	public enum SystemLanguage { English }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// Always English here, whatever the machine's language.
		/// </summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static void LoadLevel(string name) { Engine.pendingLoad = name; }
		/// <summary>
		/// Only logs the link; nothing is opened.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysHeldBefore = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		// True only on the first frame that the key is held.
		public static bool GetKeyDown(KeyCode key) { return keysHeld.Contains(key) && !keysHeldBefore.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 320, height = 480;
	}

	// An orthographic camera: orthographicSize is half the visible height in world units.
	public class Camera : Behaviour
	{
		public float orthographicSize = 4.8f;
		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }
		/// <summary>
		/// Camera rotation is ignored: the mapping is a plain offset and scale from the camera's
		/// position.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * HalfWidth, c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / HalfWidth + 1f) * Screen.width / 2f, ((p.y - c.y) / orthographicSize + 1f) * Screen.height / 2f, p.z - c.z);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		// Reads Resources/<path>.json beside the program.
		public static Object Load(string path, Type systemTypeInstance)
		{
			// The type argument is ignored: only a TextAsset read from a .json file can come back,
			// unlike Unity, which loads any asset type.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message + ""); }
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider : Behaviour { public Vector3 center; }
	public class Sprite : Object { }
	public class SpriteRenderer : Behaviour { public Sprite sprite; }

	// A blank placeholder clip: a looping source plays until stopped, another until the end of the next frame.
	public class AudioSource : Behaviour
	{
		public bool loop;
		bool playing;
		int startedAt;
		public bool isPlaying { get { return playing && (loop || Engine.frame <= startedAt + 1); } }
		public void Play() { playing = true; startedAt = Engine.frame; }
		public void Stop() { playing = false; }
	}

	// The stand-in's own frame loop, for the host and the tests.
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner; public IEnumerator body; public string name;
			public double resumeAt; public int resumeFrame; public bool done;
		}

		public static Action<string> SceneBuilder;
		public static Action<string> Log = Console.WriteLine;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static string pendingLoad;
		internal static bool loading;
		internal static int frame;
		internal static double now;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		// One frame: Start, Update, coroutines and invokes, destroys, then a pending level load.
		public static void Step(float seconds)
		{
			frame++;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			RunStarts();
			// Only Update is sent; unlike Unity, FixedUpdate and LateUpdate are never called.
			foreach (var m in Behaviours())
				if (m.started && Live(m)) Call(m, "Update", null);
			foreach (var r in routines.ToArray())
			{
				if (r.done) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) r.done = true;
				else if (frame >= r.resumeFrame && now >= r.resumeAt - 1e-6) Advance(r);
			}
			routines.RemoveAll(r => r.done);
			foreach (var o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			Input.keysHeldBefore.Clear();
			Input.keysHeldBefore.UnionWith(Input.keysHeld);
			if (pendingLoad != null) LoadNow();
		}

		public static void Reset()
		{
			foreach (var g in objects.ToArray()) DestroyNow(g);
			routines.Clear();
			toDestroy.Clear();
			pendingLoad = null;
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1f;
			now = 0;
			Input.keysHeld.Clear();
			Input.keysHeldBefore.Clear();
			Input.mousePosition = Vector3.zero;
			Screen.width = 320;
			Screen.height = 480;
			Random.generator = new System.Random(1);
			Application.loadedLevelName = null;
		}

		static void LoadNow()
		{
			string name = pendingLoad;
			pendingLoad = null;
			foreach (var g in objects.ToArray()) if (g.transform.parent == null && !g.keep) DestroyNow(g);
			Application.loadedLevelName = name;
			Log("LoadLevel " + name);
			int before = objects.Count;
			loading = true;
			try { if (SceneBuilder != null) SceneBuilder(name); }
			finally { loading = false; }
			foreach (var g in objects.Skip(before).ToArray()) if (g.transform.parent == null) Activate(g);
			RunStarts();
		}

		static void RunStarts()
		{
			foreach (var m in Behaviours())
				if (!m.started && Live(m))
				{
					m.started = true;
					if (Call(m, "Start", null) is IEnumerator e) StartRoutine(m, e, null);
				}
		}
		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());
		}
		static bool Live(MonoBehaviour m) { return m.awoken && m.isEnabled && !m.destroyed && m.gameObject.activeInHierarchy; }

		internal static void Wake(MonoBehaviour m)
		{
			if (!m.awoken) { m.awoken = true; Call(m, "Awake", null); }
			if (m.isEnabled) Call(m, "OnEnable", null);
		}
		// Wakes or puts to sleep an object whose place in the active hierarchy has changed; a scene being built wakes after.
		internal static void ActiveChanged(GameObject g, bool was)
		{
			if (loading) return;
			if (!was && g.activeInHierarchy) Activate(g);
			else if (was && !g.activeInHierarchy) Deactivate(g);
		}
		internal static void Activate(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (var m in g.components.OfType<MonoBehaviour>().ToArray()) Wake(m);
			foreach (var t in g.transform.children.ToArray()) Activate(t.gameObject);
		}
		internal static void Deactivate(GameObject g)
		{
			foreach (var m in g.components.OfType<MonoBehaviour>())
			{
				if (m.awoken && m.isEnabled) Call(m, "OnDisable", null);
				foreach (var r in routines) if (r.owner == m) r.done = true;
			}
			foreach (var t in g.transform.children.ToArray()) if (t.gameObject.activeSelf) Deactivate(t.gameObject);
		}

		/// <summary>
		/// Unlike Unity, no OnDisable or OnDestroy is sent to the destroyed behaviours.
		/// </summary>
		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (var t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
				foreach (var c in g.components) c.destroyed = true;
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (o is Component c) c.gameObject.components.Remove(c);
			o.destroyed = true;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1);
			return methods[key] = found;
		}

		// Calls a message by name, as Unity does: an exception is logged and the frame goes on.
		internal static object Call(MonoBehaviour m, string name, object value)
		{
			MethodInfo method = FindMethod(m.GetType(), name);
			if (method == null) return null;
			try { return method.Invoke(m, method.GetParameters().Length == 1 ? new[] { value } : null); }
			catch (TargetInvocationException e) { Log(e.InnerException.GetType().Name + " in " + m.GetType().Name + "." + name + ": " + e.InnerException.Message); return null; }
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Log("Coroutine couldn't be started because " + owner.name + " is inactive");
				return null;
			}
			var r = new Routine { owner = owner, body = body, name = name };
			routines.Add(r);
			Advance(r);
			return new Coroutine();
		}
		static void Advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) { r.done = true; return; }
			}
			catch (Exception e) { Log(e.GetType().Name + " in coroutine of " + r.owner.GetType().Name + ": " + e.Message); r.done = true; return; }
			// Any yielded value but WaitForSeconds resumes on the next frame, so a yielded
			// IEnumerator or Coroutine is not waited for, unlike Unity.
			var wait = r.body.Current as WaitForSeconds;
			r.resumeAt = wait != null ? now + wait.seconds : 0;
			r.resumeFrame = frame + 1;
		}

		internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (var c in source.components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = copy;
				if (c is Behaviour b) ((Behaviour)n).isEnabled = b.isEnabled;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (var t in source.transform.children)
			{
				Transform child = Clone(t.gameObject, map).transform;
				child.parentTransform = copy.transform;
				copy.transform.children.Add(child);
			}
			return copy;
		}
		// Copies the public fields, as Unity copies serialized ones, pointing references into the copied hierarchy at the copies.
		internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
		}
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object o && map.TryGetValue(o, out mapped)) return mapped;
			if (value is Array array)
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
