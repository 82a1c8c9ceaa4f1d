// Stand-in for the Unity engine: the engine's own loop, which the example and the tests drive.
// A frame runs physics, pending Starts, Update, coroutines, LateUpdate, destroys and a pending
// scene load, in that order. Exceptions in the game's code are printed once and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		/// <summary>Builds the named scene's objects; Application.LoadLevel and LoadScene call it.</summary>
		public static Action<string> BuildScene;

		internal static List<GameObject> scene = new List<GameObject>();
		internal static double time;
		internal static int frameCount;
		internal static string pendingLevel;
		static bool loading;
		static List<Routine> routines = new List<Routine>();
		static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static HashSet<string> reported = new HashSet<string>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Runs one frame that lasts that many seconds of real time.</summary>
		public static void Frame(float seconds) {
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			Physics.Step(Time.deltaTime);
			Each("Start");
			Each("Update");
			List<Routine> waiting = routines;
			routines = new List<Routine>();
			foreach (Routine r in waiting) {
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) continue;
				if (r.frame < frameCount && (!r.timed || (Time.timeScale != 0 && time >= r.until))) Resume(r);
				else routines.Add(r);
			}
			Each("LateUpdate");
			foreach (KeyValuePair<Object, double> d in doomed.ToArray())
				if (time >= d.Value) { doomed.Remove(d); Remove(d.Key); }
			scene.RemoveAll(g => g.destroyed);
			if (pendingLevel != null) LoadScene(pendingLevel);
		}

		/// <summary>Sets the touches that Input reports from now on.</summary>
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

		/// <summary>Quits the program: OnApplicationQuit goes to every behaviour of the scene.</summary>
		public static void Quit() {
			foreach (GameObject g in scene.ToArray()) Broadcast(g, "OnApplicationQuit");
		}

		/// <summary>Destroys the running scene and builds the named one, whose objects then wake.</summary>
		public static void LoadScene(string name) {
			foreach (GameObject g in scene.ToArray()) Remove(g);
			scene.Clear();
			routines.Clear();
			doomed.Clear();
			reported.Clear();
			Physics.touching.Clear();
			pendingLevel = null;
			Application.loadedLevelName = name;
			loading = true;
			try {
				if (BuildScene != null) BuildScene(name);
			}
			finally {
				loading = false;
			}
			foreach (GameObject g in scene.ToArray())
				if (g.transform.parent == null) Awaken(g);
		}

		/// <summary>Takes an object and its children out of the running scene, as a prefab that Instantiate copies.</summary>
		public static void MakePrefab(GameObject prefab) {
			prefab.inScene = false;
			scene.Remove(prefab);
			foreach (Transform child in prefab.transform.children) MakePrefab(child.gameObject);
		}

		internal static void Awaken(GameObject g) {
			if (loading || !g.inScene || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour) Awaken((MonoBehaviour)c);
			foreach (Transform child in g.transform.children.ToArray()) Awaken(child.gameObject);
		}
		internal static void Awaken(MonoBehaviour b) {
			if (b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && !b.live && b.gameObject.activeInHierarchy) {
				b.live = true;
				Call(b, "OnEnable");
			}
		}
		internal static void Sleep(GameObject g) {
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour) Disable((MonoBehaviour)c);
			foreach (Transform child in g.transform.children) Sleep(child.gameObject);
		}
		/// <summary>Calls OnDisable on a behaviour that OnEnable last went to.</summary>
		internal static void Disable(MonoBehaviour b) {
			if (!b.live) return;
			b.live = false;
			Call(b, "OnDisable");
		}

		static void Each(string method) {
			foreach (GameObject g in scene.ToArray())
				foreach (Component c in g.components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.destroyed || !b.enabled || !b.awoken || !g.activeInHierarchy) continue;
					if (method == "Start") {
						if (b.started) continue;
						b.started = true;
					}
					else if (!b.started) continue;
					Call(b, method);
				}
		}

		/// <summary>Calls the named method on each behaviour of the object that has it; false if none has.</summary>
		internal static bool Broadcast(GameObject g, string name, params object[] args) {
			bool received = false;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour) received |= Call((MonoBehaviour)c, name, args);
			return received;
		}

		/// <summary>Calls the named method, public or private, if the behaviour has one that takes these
		/// arguments; false if not.</summary>
		internal static bool Call(MonoBehaviour b, string name, params object[] args) {
			Type type = b.GetType();
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key + args.Length, out m)) {
				foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (candidate.Name == name && candidate.GetParameters().Length == args.Length) m = candidate;
				methods[key + args.Length] = m;
			}
			if (m == null) return false;
			try {
				m.Invoke(b, args);
			}
			catch (TargetInvocationException e) {
				Report(key, e.InnerException);
			}
			return true;
		}
		static void Report(string where, Exception e) {
			string text = "Exception in " + where + ": " + e.GetType().Name + ": " + e.Message;
			if (reported.Add(text)) Console.WriteLine(text);
		}

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public bool timed;
			public double until;
			public int frame;
		}
		internal static void Resume(Routine r) {
			try {
				if (!r.steps.MoveNext()) return;
			}
			catch (Exception e) {
				Report(r.owner.GetType().FullName + " coroutine", e);
				return;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.timed = wait != null;
			r.until = time + (r.timed ? wait.seconds : 0);
			r.frame = frameCount;
			routines.Add(r);
		}

		internal static void Destroy(Object obj, float seconds) {
			if (obj != null) doomed.Add(new KeyValuePair<Object, double>(obj, time + seconds));
		}
		static void Remove(Object obj) {
			if (obj.destroyed || obj is Transform) return;
			GameObject g = obj as GameObject;
			Component c = obj as Component;
			if (g != null) Sleep(g);
			else if (c is MonoBehaviour) Disable((MonoBehaviour)c);
			obj.destroyed = true;
			if (g != null) {
				foreach (Component part in g.components) part.destroyed = true;
				foreach (Transform child in g.transform.children.ToArray()) Remove(child.gameObject);
			}
			else c.gameObject.components.Remove(c);
		}

		/// <summary>Copies a game object with its children, components and field values; a field that
		/// points into the copied hierarchy points at the copy's own part.</summary>
		internal static GameObject Copy(GameObject source, Dictionary<object, object> map) {
			var parts = new List<Component>();
			GameObject copy = CopyTree(source, map, parts);
			copy.name = source.name + "(Clone)";
			foreach (Component part in parts) {
				object target = map[part];
				for (Type t = part.GetType(); t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(target, Remap(f.GetValue(part), map));
			}
			return copy;
		}
		static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<Component> parts) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.active = source.active;
			map[source] = copy;
			foreach (Component c in source.components) {
				Component part = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType());
				if (part != copy.transform) copy.Attach(part);
				map[c] = part;
				parts.Add(c);
			}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, map, parts).transform.parent = copy.transform;
			return copy;
		}
		static object Remap(object value, Dictionary<object, object> map) {
			Array array = value as Array;
			if (array != null) {
				array = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
				return array;
			}
			object copy;
			return value != null && !value.GetType().IsValueType && map.TryGetValue(value, out copy) ? copy : value;
		}
	}
}
