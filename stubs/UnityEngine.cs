// Stand-in for the Unity engine, not Unity itself: only the members that the scripts in src/ and the
// example host call, doing the engine's work that the scripts rely on (frame loop, coroutines, 2D
// triggers, deferred Destroy, Instantiate, scene loads). There is no renderer and no sound device, so
// rotations are not kept. Positions are world positions: a child does not follow its parent. Engine
// holds the host's members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class SerializeField : Attribute { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
			float d = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
			if (d <= maxDistanceDelta || d == 0) return target;
			float f = maxDistanceDelta / d;
			return new Vector3(current.x + dx * f, current.y + dy * f, current.z + dz * f);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1 };

		// Degrees, applied about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			double r = Math.PI / 360;
			float sx = (float)Math.Sin(x * r), cx = (float)Math.Cos(x * r), sy = (float)Math.Sin(y * r);
			float cy = (float)Math.Cos(y * r), sz = (float)Math.Sin(z * r), cz = (float)Math.Cos(z * r);
			return new Quaternion { x = cz * cy * sx + cx * sy * sz, y = cz * cx * sy - cy * sx * sz,
				z = cy * cx * sz - cz * sy * sx, w = cy * cx * cz + sy * sx * sz };
		}
	}

	public class Object
	{
		public string name;
		internal Object Clone() => (Object)MemberwiseClone();

		public static Object Instantiate(Object original) => Engine.Copy((GameObject)original);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = Engine.Copy((GameObject)original);
			copy.transform.position = position;
			return copy;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			(T)Instantiate((Object)original, position, rotation);

		// Takes effect at the end of the frame; assets (prefabs) are not destroyed, as in Unity.
		public static void Destroy(Object obj)
		{
			if (obj is GameObject g && g.inScene) Engine.doomed.Add(g);
		}

		// At the end of the first frame that is t seconds of play from now.
		public static void Destroy(Object obj, float t)
		{
			if (obj is GameObject g && g.inScene) Engine.timed.Add((g, Time.time + t));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal bool activeSelf = true, inScene = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool active { get => activeSelf; set => SetActive(value); }
		public void SetActive(bool value) => activeSelf = value;
		internal bool Live => inScene && activeSelf && (transform.parent == null || transform.parent.gameObject.Live);

		public T GetComponent<T>()
		{
			foreach (var c in components) if (c is T t) return t;
			return default;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name) => Engine.scene.Find(g => g.Live && g.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.Live && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	// No renderer here: parameters drive no animation, and nothing reads them back.
	public class Animator : Behaviour
	{
		public void SetInteger(string name, int value) { }
		public void SetBool(string name, bool value) { }
	}

	public class Camera : Behaviour
	{
		public static Camera main => Engine.scene.Find(g => g.Live && g.tag == "MainCamera")?.GetComponent<Camera>();

		// Orthographic, one world unit a screen unit, the screen's origin at the world's; z is the
		// distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, position.y, transform.position.z + position.z);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		// No sound device here: plays nothing.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static void InitState(int seed) => random = new System.Random(seed);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		// Never max, unless min equals max.
		public static int Range(int min, int max) => min + (int)(random.NextDouble() * (max - min));
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
		internal static bool down, up;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) => Engine.load = name;
		public static void Quit() => Engine.quit = true;
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path, Type systemTypeInstance) =>
			assets.TryGetValue(path, out var o) && systemTypeInstance.IsInstanceOfType(o) ? o : null;
	}

	// The host's part, not Unity's: registers scenes and assets, feeds the mouse and runs frames.
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static readonly List<(GameObject g, float at)> timed = new List<(GameObject, float)>();
		internal static string load;
		public static bool quit;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		// build creates the scene's objects when the scene is loaded.
		public static void Scene(string name, Action build) => scenes[name] = build;

		// Takes a built object (and its children) out of the scene: a prefab, or with a path a
		// Resources asset.
		public static GameObject Asset(GameObject prefab, string resourcesPath = null)
		{
			Remove(prefab, false);
			if (resourcesPath != null) Resources.assets[resourcesPath] = prefab;
			return prefab;
		}

		// The mouse for the next frame: pressed at a screen point, or released.
		public static void Mouse(bool press, Vector3 position)
		{
			Input.mousePosition = position;
			Input.down = press;
			Input.up = !press;
		}

		// press: what the UI does in this frame (a button's method), after the frame's time is set.
		public static void Frame(float seconds, Action press = null)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			press?.Invoke();
			var scripts = scene.Where(g => g.Live).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in scripts.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			Triggers();
			foreach (var b in scripts) if (b.gameObject.Live) Call(b, "Update");
			foreach (var r in routines.ToArray())
			{
				if (!r.owner.gameObject.Live) routines.Remove(r);
				else if (r.at <= Time.time) { routines.Remove(r); Step(r.owner, r.routine); }
			}
			Input.down = Input.up = false;
			doomed.AddRange(timed.Where(d => d.at <= Time.time).Select(d => d.g));
			timed.RemoveAll(d => d.at <= Time.time);
			foreach (var g in doomed) Remove(g, true);
			doomed.Clear();
			if (load != null)
			{
				foreach (var g in scene.ToArray()) Remove(g, true);
				routines.Clear();
				timed.Clear();
				touching.Clear();
				Application.loadedLevelName = load;
				load = null;
				scenes[Application.loadedLevelName]();
			}
		}

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		}

		// Boxes centred on their objects that begin to overlap get OnTriggerEnter2D on both sides.
		static void Triggers()
		{
			var boxes = scene.Where(g => g.Live).Select(g => g.GetComponent<BoxCollider2D>()).Where(c => c != null).ToList();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider2D a = boxes[i], b = boxes[j];
					Vector3 p = a.transform.position, q = b.transform.position;
					if (Math.Abs(p.x - q.x) * 2 >= a.size.x + b.size.x || Math.Abs(p.y - q.y) * 2 >= a.size.y + b.size.y) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter2D", b);
					foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter2D", a);
				}
			touching = now;
		}

		// Scripts' messages are found by name, private or not; an exception is reported and play
		// goes on, as in Unity.
		static void Call(MonoBehaviour b, string message, params object[] args)
		{
			try { b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(b.GetType().Name + "." + message + ": " + e.InnerException); }
		}

		static void Remove(GameObject g, bool destroy)
		{
			foreach (Transform t in g.transform) Remove(t.gameObject, destroy);
			scene.Remove(g);
			g.inScene = false;
			if (destroy) g.transform.parent = null;
		}

		// A copy in the scene, with the original's tag, active state, children and component fields;
		// a field that pointed into the original points into the copy.
		internal static GameObject Copy(GameObject original)
		{
			var map = new Dictionary<object, object>();
			var copy = Clone(original, null, map);
			foreach (var c in map.Values.OfType<MonoBehaviour>())
				for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is object v && map.TryGetValue(v, out var n)) f.SetValue(c, n);
			return copy;
		}

		static GameObject Clone(GameObject g, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(g.name) { tag = g.tag, activeSelf = g.activeSelf };
			map[g] = copy;
			map[g.transform] = copy.transform;
			copy.transform.position = g.transform.position;
			copy.transform.localScale = g.transform.localScale;
			copy.transform.parent = parent;
			foreach (var c in g.components.Where(c => !(c is Transform)))
			{
				var k = (Component)c.Clone();
				k.gameObject = copy;
				if (k is MonoBehaviour b) b.started = false;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform t in g.transform) Clone(t.gameObject, copy.transform, map);
			return copy;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
