// Stand-in for the Unity engine's script API (UnityEngine and UnityEngine.SceneManagement): only the
// members that the scripts call, and Engine, the host's side, to build scenes and run frames.
// It draws nothing; AudioSource and Animator print what they would play.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !Gone(o); }
		public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object b ? this == b : o == null && Gone(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Destroy takes effect at the end of the frame.
		public static void Destroy(Object o) { Engine.doomed.Add(o); }
		public static void DestroyImmediate(Object o) { Engine.Kill(o); }
		public static void DontDestroyOnLoad(Object o) { ((o as Component)?.gameObject ?? (GameObject)o).kept = true; }
		public static T FindObjectOfType<T>() where T : Component { return Engine.Live<T>().FirstOrDefault(); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Deactivating calls nothing in this stub, unlike Unity, which calls OnDisable on the
		/// object's enabled scripts.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy)
				Engine.Wake(this);
		}

		T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		// Awake and OnEnable run at once on an active object, or when a scene being built is done.
		public T AddComponent<T>() where T : Component, new()
		{
			T c = Attach(new T());
			if (activeInHierarchy && !Engine.building)
				Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() where T : Component
		{
			if (!activeInHierarchy)
				return null;
			return GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		/// <summary>
		/// The name must match exactly here; Unity reads a name with "/" as a hierarchy path.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name); }
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag); }

		/// <summary>
		/// The options are ignored here: a missing receiver is printed even with
		/// DontRequireReceiver, which Unity leaves silent.
		/// </summary>
		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Receive(method, value))
				Engine.NoReceiver(this, method, value);
		}

		internal bool Receive(string method, object value)
		{
			bool got = false;
			if (activeInHierarchy)
				foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
					got |= Engine.Call(b, method, value);
			return got;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(method, value, options); }
		public void SendMessage(string method, SendMessageOptions options) { gameObject.SendMessage(method, null, options); }

		// Calls the method on this object and on each of its parents.
		public void SendMessageUpwards(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool got = false;
			for (Transform t = transform; t != null; t = t.parent)
				got |= t.gameObject.Receive(method, value);
			if (!got)
				Engine.NoReceiver(gameObject, method, value);
		}
	}

	public struct Vector3 { public float x, y, z; }
	public struct Quaternion { public float x, y, z, w; }

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Quaternion rotation;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
			}
		}

		public Transform GetChild(int index) { return children[index]; }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub: changing it calls no OnEnable or OnDisable, as Unity would.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Runs the named coroutine to its first yield now, and on from there once a frame.
		public void StartCoroutine(string methodName, object value = null)
		{
			var m = Engine.Find(this, methodName, value);
			Engine.Step(new Engine.Routine { owner = this, it = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) });
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Later(this, methodName, time);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(r => r.owner == this && r.method == methodName);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// Only prints; unlike Unity's Animator, nothing is stored and nothing animates.
		/// </summary>
		public void SetBool(string name, bool value) { Debug.Log(this.name + " animator: " + name + " " + value); }
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Stays true until Pause; in Unity it turns false once the clip ends.
		/// </summary>
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Debug.Log(name + " plays"); }
		public void Pause() { if (isPlaying) Debug.Log(name + " paused"); isPlaying = false; }
	}

	public class Collider : Component { }
	public class Sprite : Object { }
	public class HideInInspector : Attribute { }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum KeyCode { Escape, Mouse0 }
	public enum RuntimePlatform { Android }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime
	{
		internal float seconds;
		public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		internal int index, frame;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		internal static float time, realtime, levelStart;
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public static class Application
	{
		/// <summary>
		/// Always Android here, unlike Unity, which reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int loadedLevel { get; internal set; }

		// The scene is switched at the start of the second frame from now.
		public static AsyncOperation LoadLevelAsync(int index)
		{
			// Progress starts at 0.9 and jumps to 1 at the switch, whereas Unity's rises from 0.
			return Engine.pending = new AsyncOperation { index = index, frame = Engine.frame, progress = 0.9f };
		}

		public static void OpenURL(string url) { Debug.Log("Open URL " + url); }
		public static void Quit() { Debug.Log("Quit"); Engine.quit = true; }
	}

	// Kept in a plain text file of key=value lines, written on each change.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs = new Dictionary<string, string>();
		static string path;

		public static void Open(string file)
		{
			path = file;
			prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		static void Save() { File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value)); }

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? int.Parse(prefs[key]) : defaultValue; }
		public static string GetString(string key) { return HasKey(key) ? prefs[key] : ""; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void SetString(string key, string value) { prefs[key] = value; Save(); }
		public static void DeleteKey(string key) { prefs.Remove(key); Save(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
	}

	/// <summary>
	/// The host's side: builds scenes through SceneManager.builders and runs the frames.
	/// </summary>
	public static class Engine
	{
		public const float frameTime = 0.02f;
		public static bool quit;
		public static int frame, loads;
		internal static bool building;
		internal static AsyncOperation pending;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Routine> invokes = new List<Routine>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator it;
			public string method;
			public float until;
			public bool real;
			public int frame;
		}

		public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }

		public static void Reset()
		{
			objects.ToList().ForEach(Kill);
			doomed.Clear();
			routines.Clear();
			invokes.Clear();
			pending = null;
			quit = false;
			frame = loads = 0;
			Time.timeScale = 1;
			Time.time = Time.realtime = Time.levelStart = 0;
			Input.down.Clear();
		}

		public static void Press(KeyCode key) { Input.down.Add(key); }

		// Destroys every object not kept by DontDestroyOnLoad, builds the scene and wakes it.
		public static void Load(int index)
		{
			foreach (GameObject o in objects.ToList())
				if (o.transform.parent == null && !o.kept)
					Kill(o);
			Application.loadedLevel = index;
			int first = objects.Count;
			building = true;
			SceneManager.builders[index]();
			building = false;
			foreach (GameObject o in objects.Skip(first).ToList())
				if (o.transform.parent == null && o.activeInHierarchy)
					Wake(o);
			Time.levelStart = Time.time;
			loads++;
		}

		public static void Frame()
		{
			frame++;
			Time.time += frameTime * Time.timeScale;
			Time.realtime += frameTime;
			if (pending != null && frame > pending.frame + 1)
			{
				AsyncOperation op = pending;
				pending = null;
				Load(op.index);
				op.progress = 1;
				op.isDone = true;
			}
			var all = Live<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (MonoBehaviour b in all)
				if (!b.started && Running(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in all)
				if (Running(b))
					Call(b, "Update");
			foreach (Routine r in routines.ToList())
				if (!r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (r.frame < frame && (r.real ? Time.realtime : Time.time) >= r.until)
					Step(r);
			foreach (Routine r in invokes.ToList())
				if (r.owner.destroyed)
					invokes.Remove(r);
				else if (Time.time >= r.until)
				{
					invokes.Remove(r);
					Call(r.owner, r.method);
				}
			doomed.ToList().ForEach(Kill);
			doomed.Clear();
			Input.down.Clear();
		}

		static bool Running(MonoBehaviour b) { return b.enabled && b.gameObject.activeInHierarchy; }

		internal static IEnumerable<T> Live<T>() where T : Component
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>());
		}

		internal static void Wake(Component c)
		{
			var b = c as MonoBehaviour;
			if (b == null)
				return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled)
				Call(b, "OnEnable");
		}

		// Wakes the object's scripts, then its active children's.
		internal static void Wake(GameObject o)
		{
			foreach (Component c in o.components.ToList())
				Wake(c);
			foreach (Transform t in o.transform.children.ToList())
				if (t.gameObject.activeInHierarchy)
					Wake(t.gameObject);
		}

		/// <summary>
		/// Unlike Unity, killing calls no OnDisable or OnDestroy on the scripts.
		/// </summary>
		internal static void Kill(Object o)
		{
			if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			var g = (GameObject)o;
			g.transform.children.ToList().ForEach(t => Kill(t.gameObject));
			g.transform.parent = null;
			g.destroyed = true;
			g.components.ForEach(x => x.destroyed = true);
			objects.Remove(g);
		}

		internal static void Later(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new Routine { owner = owner, method = method, until = Time.time + delay });
		}

		internal static void Step(Routine r)
		{
			try
			{
				if (!r.it.MoveNext())
				{
					routines.Remove(r);
					return;
				}
			}
			catch (Exception e)
			{
				routines.Remove(r);
				Debug.Log(e);
				return;
			}
			if (!routines.Contains(r))
				routines.Add(r);
			r.frame = frame;
			r.real = r.it.Current is WaitForSecondsRealtime;
			// Any other yielded value, such as an AsyncOperation, waits one frame here, whereas
			// Unity waits until the operation is done.
			float wait = r.it.Current is WaitForSeconds w ? w.seconds : r.it.Current is WaitForSecondsRealtime rw ? rw.seconds : 0;
			r.until = (r.real ? Time.realtime : Time.time) + wait;
		}

		// The method of that name, public or not, taking no argument or the one given.
		internal static MethodInfo Find(object target, string name, object value)
		{
			return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(m => m.Name == name && m.GetParameters().Length <= 1)
				.OrderByDescending(m => m.GetParameters().Length)
				.FirstOrDefault(m => m.GetParameters().Length == 0 || value != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
		}

		// Calls the method if the script has it; an exception is printed and the frame goes on.
		internal static bool Call(MonoBehaviour b, string name, object value = null)
		{
			MethodInfo m = Find(b, name, value);
			if (m == null)
				return false;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + b.GetType().Name + "." + name);
			}
			return true;
		}

		internal static void NoReceiver(GameObject o, string method, object value)
		{
			Debug.Log(o.name + " " + method + (value == null ? "" : " " + value) + ": no receiver");
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// The host lists a builder for each build index.
	public static class SceneManager
	{
		public static readonly List<Action> builders = new List<Action>();
	}
}

namespace UnityEngine.SocialPlatforms
{
}
