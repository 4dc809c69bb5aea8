// Stand-in for the game engine (UnityEngine): the frame loop and lifecycle, time, input, scene
// loads, PlayerPrefs and Debug, plus the host's own few members (class Host). A plain stand-in
// written from the scripts' calls and comments, not a rebuilt engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Timer
		{
			public MonoBehaviour owner; public string method; public float time, rate; public bool cancelled;
			public Timer(MonoBehaviour owner, string method, float time, float rate) { this.owner = owner; this.method = method; this.time = time; this.rate = rate; }
		}
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float resumeAt; public int frame; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Timer> invokes = new List<Timer>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static bool building;
		internal static string pendingLevel;
		internal static int frameCount;
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static readonly object NoReceiver = new object();

		/// <summary>Active, live objects of the scene (not assets).</summary>
		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.isAsset && go.activeInHierarchy) list.Add(go);
			return list;
		}
		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		/// <summary>A method by name, public or private, on the class or a base class.</summary>
		static MethodInfo Find(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[key] = found;
			return found;
		}
		/// <summary>A method with no parameter also takes a message that carries one.</summary>
		internal static object Call(MonoBehaviour b, string name, object arg = null)
		{
			if (b.destroyed) return NoReceiver;
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) return NoReceiver;
			try {
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
				return null;
			}
		}
		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && Call((MonoBehaviour)c, name, value) != NoReceiver) received = true;
			return received;
		}

		/// <summary>Awake for every behaviour of an active scene object that has not had it yet.</summary>
		internal static void AwakeTree(GameObject go)
		{
			if (building || go.destroyed || go.isAsset || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
			}
			foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		internal static GameObject Instantiate(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(original, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is MonoBehaviour)
					foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			AwakeTree(clone);
			return clone;
		}
		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			bool wasBuilding = building;
			building = true;
			GameObject clone = Instantiate(original);
			building = wasBuilding;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			AwakeTree(clone);
			return clone;
		}
		static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(original.name);
			clone.tag = original.tag;
			clone.layer = original.layer;
			clone.active = original.active;
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localRotation = original.transform.localRotation;
			clone.transform.localScale = original.transform.localScale;
			map[original] = clone;
			map[original.transform] = clone.transform;
			foreach (Component c in original.components) {
				if (c is Transform) continue;
				Component copy = c.CloneFor(clone);
				clone.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in original.transform.children)
				CloneTree(child.gameObject, map).transform.SetParentKeepLocal(clone.transform);
			return clone;
		}
		/// <summary>References inside the original point at the clone's own parts.</summary>
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null) return map.ContainsKey(o) ? map[o] : o;
			Array array = value as Array;
			if (array != null) {
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value != null && !(value is string) && value.GetType().IsDefined(typeof(SerializableAttribute), false) && value.GetType().IsClass)
				return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			return value;
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null) {
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnDestroy");
				foreach (GameObject g in tree) {
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
					objects.Remove(g);
				}
				go.transform.SetParentKeepLocal(null);
			} else if (comp != null && !(comp is Transform)) {
				if (comp is MonoBehaviour && ((MonoBehaviour)comp).awoken) Call((MonoBehaviour)comp, "OnDestroy");
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
			} else if (comp == null) {
				obj.destroyed = true;
			}
		}
		static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, tree);
		}

		internal static void Build(Action builder)
		{
			building = true;
			try { builder(); } finally { building = false; }
			foreach (GameObject go in objects.ToArray())
				if ((object)go.transform.parent == null) AwakeTree(go);
			DestroyDue();
		}
		/// <summary>Destroys what is due; a scene load ends its frame this way too.</summary>
		static void DestroyDue()
		{
			List<KeyValuePair<Object, float>> due = destroyQueue.FindAll(e => e.Value <= Time.time);
			destroyQueue.RemoveAll(e => e.Value <= Time.time);
			foreach (KeyValuePair<Object, float> e in due) DestroyNow(e.Key);
		}
		/// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the named scene.</summary>
		internal static void LoadNow(string scene)
		{
			pendingLevel = null;
			Action builder;
			if (!builders.TryGetValue(scene, out builder)) {
				Debug.LogError("Level '" + scene + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && (object)go.transform.parent == null && !go.persistent && !go.asset) DestroyNow(go);
			Application.loadedLevelName = scene;
			Build(builder);
		}

		internal static bool Step(Routine r)
		{
			if (!r.body.MoveNext()) return false;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeAt = Time.time + (wait != null ? wait.seconds : 0f);
			r.frame = frameCount;
			return true;
		}

		internal static void Frame(float dt)
		{
			frameCount++;
			Input.Latch();
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;

			for (bool any = true; any; ) {
				any = false;
				foreach (MonoBehaviour b in Behaviours())
					if (b.awoken && !b.started && b.enabled && !b.destroyed) {
						any = true;
						b.started = true;
						IEnumerator routine = Call(b, "Start") as IEnumerator;
						if (routine != null) b.StartCoroutine(routine);
					}
			}
			// FixedUpdate and the Rigidbody step run once per frame with the frame's scaled delta,
			// while Unity runs them at its fixed timestep, possibly several times or not at all in
			// a frame.
			Each("FixedUpdate");
			foreach (GameObject go in SceneObjects()) {
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null) body.Step(Time.deltaTime);
			}
			Each("Update");

			foreach (Timer t in invokes.ToArray()) {
				while (!t.cancelled && t.time <= Time.time) {
					if (t.owner.destroyed) { t.cancelled = true; break; }
					if (t.rate < 0) t.cancelled = true;
					else t.time += t.rate > 0 ? t.rate : dt;
					Call(t.owner, t.method);
				}
			}
			invokes.RemoveAll(t => t.cancelled);
			foreach (Routine r in routines.ToArray()) {
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frameCount && Time.time >= r.resumeAt && !Step(r)) routines.Remove(r);
			}
			foreach (GameObject go in SceneObjects())
				foreach (Animation a in go.GetComponents<Animation>())
					if (a.enabled) a.Step(Time.deltaTime);
			Each("LateUpdate");

			DestroyDue();
			if (pendingLevel != null) LoadNow(pendingLevel);
			Input.Clear();
		}
		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled) Call(b, message);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		/// <summary>0 freezes scaled time: timers, coroutines, tweens and physics.</summary>
		public static float timeScale = 1f;
		/// <summary>
		/// Frame does not cap the delta with this value, while Unity caps deltaTime with it.
		/// </summary>
		public static float maximumDeltaTime = 1f / 3f;
	}

	public enum KeyCode { Return = 13, Escape = 27, Space = 32 }

	/// <summary>A key or button is down or up for the one frame in which the host presses or releases it.</summary>
	public static class Input
	{
		static HashSet<object> pendingDown = new HashSet<object>(), pendingUp = new HashSet<object>();
		static HashSet<object> down = new HashSet<object>(), up = new HashSet<object>();
		internal static void Press(object key) { pendingDown.Add(key); }
		internal static void Release(object key) { pendingUp.Add(key); }
		internal static void Latch()
		{
			down = pendingDown; up = pendingUp;
			pendingDown = new HashSet<object>(); pendingUp = new HashSet<object>();
		}
		internal static void Clear() { down.Clear(); up.Clear(); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>The load happens at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
	}

	/// <summary>
	/// Only int values are kept here; Unity's PlayerPrefs also stores floats and strings.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		internal static string file;
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return values.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>Writes the keys to the host's file, one "key=value" a line; with no file they stay in memory.</summary>
		public static void Save()
		{
			// Unity writes to its own per-platform storage; here nothing reaches disk until the
			// host names a file.
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(file, lines);
		}
		internal static void Load()
		{
			values.Clear();
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file)) {
				int eq = line.LastIndexOf('=');
				if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
			}
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Both logs go to standard error rather than to Unity's console and log file.
		/// </summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		/// <summary>
		/// Empty here; Unity draws these lines in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Not engine API: the host's part, that is what the editor and the player loop do. Registers and
	/// builds scenes, runs frames, presses keys and buttons, marks prefabs as assets, names the
	/// PlayerPrefs file and resets everything between tests.
	/// </summary>
	public static class Host
	{
		public const float FrameTime = 1f / 60f;

		public static void Register(string scene, Action builder) { Engine.builders[scene] = builder; }
		/// <summary>Loads a registered scene now, as at start-up.</summary>
		public static void Load(string scene) { Engine.LoadNow(scene); }
		/// <summary>Builds objects into the current scene; their Awakes run once all exist.</summary>
		public static void Build(Action builder) { Engine.Build(builder); }
		public static void Frame() { Engine.Frame(FrameTime); }
		public static void Run(float seconds)
		{
			for (int i = 0; i < (int)Math.Round(seconds / FrameTime); i++) Frame();
		}
		public static void Press(KeyCode key) { Input.Press(key); }
		public static void Release(KeyCode key) { Input.Release(key); }
		public static void Press(string button) { Input.Press(button); }
		public static void Release(string button) { Input.Release(button); }
		/// <summary>A prefab: not in the scene, found by no search, no lifecycle until instantiated.</summary>
		public static GameObject MarkAsset(GameObject go)
		{
			go.asset = true;
			return go;
		}
		/// <summary>The file PlayerPrefs.Save writes; its keys are read back now.</summary>
		public static string PrefsFile
		{
			get { return PlayerPrefs.file; }
			set { PlayerPrefs.file = value; PlayerPrefs.Load(); }
		}
		public static void Reset()
		{
			foreach (GameObject go in Engine.objects) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			Engine.objects.Clear();
			Engine.destroyQueue.Clear();
			Engine.invokes.Clear();
			Engine.routines.Clear();
			Engine.builders.Clear();
			Engine.pendingLevel = null;
			Engine.frameCount = 0;
			Time.time = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.Latch();
			Input.Latch();
			PlayerPrefs.file = null;
			PlayerPrefs.values.Clear();
			AudioListener.pause = false;
			AudioListener.volume = 1;
			Application.loadedLevelName = null;
		}
	}
}
