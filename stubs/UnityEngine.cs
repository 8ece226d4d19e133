// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, and the engine's own
// work as a host needs it: scenes built by the host, a frame loop on a simulated clock, coroutines, touches,
// and PlayerPrefs kept in a file in the working folder.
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
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static void DontDestroyOnLoad(Object o) => owner(o).kept = true;

		public static void Destroy(Object o) => Engine.doomed.Add(o);

		// Copies the object with its components; a component's field that points into the original points into the copy.
		public static T Instantiate<T>(T original) where T : Object
		{
			// Only this object and its components are copied; Unity would also clone the child
			// objects under it, which this stub leaves out.
			GameObject from = owner(original), copy = new GameObject(from.name + "(Clone)");
			copy.transform.localPosition = from.transform.localPosition;
			copy.transform.localScale = from.transform.localScale;
			var map = new Dictionary<Object, Object> { [from] = copy, [from.transform] = copy.transform };
			foreach (MonoBehaviour c in from.components)
			{
				MonoBehaviour k = c.copy();
				k.gameObject = copy;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Component k in copy.components)
				for (Type t = k.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(k) is Object o && map.TryGetValue(o, out Object n)) f.SetValue(k, n);
			copy.SetActive(from.activeSelf);
			return (T)map[original];
		}

		static GameObject owner(Object o) => o as GameObject ?? ((Component)o).gameObject;

		internal virtual void kill() => destroyed = true;
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Component GetComponent(string type) => gameObject.GetComponent(type);
	}

	public class Transform : Component
	{
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => up;
			set { up?.children.Remove(this); up = value; value?.children.Add(this); }
		}
	}

	public class MonoBehaviour : Component
	{
		class Routine { public string name; public IEnumerator it; public double until; }

		internal bool awake, started;
		List<Routine> routines = new List<Routine>();

		public void StartCoroutine(IEnumerator it) => start(null, it);

		public void StartCoroutine(string method, object value) => start(method, (IEnumerator)Engine.call(this, method, value));

		public void StopCoroutine(string method) => routines.RemoveAll(r => r.name == method);

		public void InvokeRepeating(string method, float delay, float rate) => StartCoroutine(repeat(method, delay, rate));

		IEnumerator repeat(string method, float delay, float rate)
		{
			yield return new WaitForSeconds(delay);
			while (true)
			{
				Engine.call(this, method, null);
				yield return new WaitForSeconds(rate);
			}
		}

		// A coroutine runs at once up to its first yield.
		void start(string name, IEnumerator it)
		{
			var r = new Routine { name = name, it = it };
			routines.Add(r);
			step(r);
		}

		void step(Routine r)
		{
			if (!r.it.MoveNext()) routines.Remove(r);
			else r.until = Engine.time + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
		}

		internal void resume()
		{
			foreach (Routine r in routines.ToArray())
				if (Engine.time >= r.until && routines.Contains(r)) step(r);
		}

		internal void wake()
		{
			awake = true;
			Engine.call(this, "Awake", null);
			Engine.call(this, "OnEnable", null);
			Engine.call(this, "Main", null);
		}

		internal MonoBehaviour copy()
		{
			var m = (MonoBehaviour)MemberwiseClone();
			m.awake = m.started = false;
			m.routines = new List<Routine>();
			return m;
		}
	}

	public class GameObject : Object
	{
		bool active = true;
		internal bool kept;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;

		// A component wakes (Awake, OnEnable, Main) when its object is first active.
		public void SetActive(bool value)
		{
			active = value;
			// Only the object's own flag counts here: unlike Unity, an inactive parent neither
			// hides its children from Find nor keeps them from waking and updating.
			if (value) foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().Where(m => !m.awake).ToArray()) m.wake();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			if (active && c is MonoBehaviour m) m.wake();
			return c;
		}

		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);

		// Calls the method on each component that has it, with the value or without it.
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			bool got = false;
			foreach (Component c in components.ToArray())
				if (Engine.method(c.GetType(), method) != null) { got = true; Engine.call(c, method, value); }
			if (!got && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + method + " has no receiver!");
		}

		internal override void kill()
		{
			destroyed = true;
			Engine.objects.Remove(this);
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform t in transform.children.ToArray()) t.gameObject.kill();
			transform.parent = null;
		}
	}

	// The host's side of the engine: it builds each scene that is loaded, and plays frames of `step` seconds.
	public static class Engine
	{
		public const float step = 0.05f;
		public static Action<string> build;
		public static string scene;
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static double real, time;
		internal static string next;
		internal static Touch[] touches = new Touch[0];
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Objects not kept by DontDestroyOnLoad go, and the host builds the named scene.
		public static void load(string name)
		{
			foreach (GameObject o in objects.ToArray()) if (!o.kept) o.kill();
			scene = name;
			next = null;
			build(name);
		}

		public static void run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / step); i > 0; i--) frame();
		}

		// A touch begins at (x, y) and lasts one frame.
		public static void touch(float x, float y)
		{
			touches = new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Began } };
			frame();
			touches = new Touch[0];
		}

		static void frame()
		{
			real += step;
			time += step * Time.timeScale;
			foreach (MonoBehaviour m in live().Where(m => !m.started))
			{
				m.started = true;
				if (call(m, "Start", null) is IEnumerator it) m.StartCoroutine(it);
			}
			foreach (MonoBehaviour m in live()) call(m, "Update", null);
			foreach (MonoBehaviour m in live()) m.resume();
			foreach (MonoBehaviour m in live()) call(m, "LateUpdate", null);
			foreach (Object o in doomed.ToArray()) o.kill();
			doomed.Clear();
			if (next != null) load(next);
		}

		static MonoBehaviour[] live() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(m => m.awake && !m.destroyed).ToArray();

		internal static MethodInfo method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
				methods[(type, name)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name);
			return m;
		}

		internal static object call(object target, string name, object value)
		{
			MethodInfo m = method(target.GetType(), name);
			if (m == null || target is Object o && o.destroyed) return null;
			return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class PlayerPrefs
	{
		const string file = "prefs.txt";
		static Dictionary<string, int> saved;

		/// <summary>
		/// Values live in prefs.txt in the working folder and are rewritten at each SetInt, whereas
		/// Unity saves on PlayerPrefs.Save or at quit; only ints are kept.
		/// </summary>
		static Dictionary<string, int> all => saved ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int fallback = 0) => all.TryGetValue(key, out int v) ? v : fallback;

		public static void SetInt(string key, int value)
		{
			all[key] = value;
			File.WriteAllLines(file, all.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			all.Clear();
			File.Delete(file);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float realtimeSinceStartup => (float)Engine.real;
	}

	public enum TouchPhase { Began }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static int touchCount => Engine.touches.Length;
		public static Touch GetTouch(int index) => Engine.touches[index];
	}

	public static class Screen
	{
		/// <summary>
		/// The width is fixed at 1280, unlike Unity, which reports the real screen.
		/// </summary>
		public static int width = 1280;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Application
	{
		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) => Engine.next = name;
	}

	public class AudioClip : Object { }

	public class AudioSource
	{
		/// <summary>
		/// Only the clip's name is logged; Unity would play the sound.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("[sound] " + clip.name);
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class AndroidJavaObject : IDisposable
	{
		public void Dispose() { }
	}

	// A Java class name resolves to the stand-in class of the same full name in this assembly.
	public class AndroidJavaClass : AndroidJavaObject
	{
		Type type;

		public AndroidJavaClass(string name) => type = typeof(AndroidJavaClass).Assembly.GetType(name, true);

		public T GetStatic<T>(string field) => (T)type.GetField(field).GetValue(null);

		public void CallStatic(string method, params object[] args) => CallStatic<object>(method, args);

		public T CallStatic<T>(string method, params object[] args) => (T)type.GetMethod(method).Invoke(null, args);
	}
}
