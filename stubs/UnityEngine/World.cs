// Stand-in for the Unity engine (the host program, not rebuilt here): the one world of this process, its frame
// loop (Start, FixedUpdate and physics, Update, Invoke and coroutines, LateUpdate, OnGUI, destroys and level
// loads), and Host, the small class through which the example and the tests play Unity's player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// World holds the lists of objects, behaviours, invokes, routines and pending destroys that
	/// the other stubs read, and Host drives it by calling Frame. Instantiate, SendMessage and
	/// Destroy go through World. A requested level is built by its registered action at the end of
	/// the frame, with Awake deferred until the build is done.
	/// </summary>
	internal static class World
	{
		internal class Pending { public MonoBehaviour owner; public string method; public float at; }
		internal class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public float until; public int frame; public Routine waitFor; public bool done; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Behaviour> behaviours = new List<Behaviour>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static Dictionary<int, KeyValuePair<string, Action>> levels = new Dictionary<int, KeyValuePair<string, Action>>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static List<string> opened = new List<string>(), androidCalls = new List<string>();
		internal static object pendingLevel;
		internal static bool building, prefabMode;
		internal static int frameCount;
		static List<Behaviour> deferred = new List<Behaviour>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType("UnityEngine." + name) ?? a.GetType(name);
				if (t != null) return t;
			}
			throw new ArgumentException("no component type " + name);
		}

		static MethodInfo Method(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
			return methods[key] = found;
		}

		// Calls a script method by name, with the argument when the method takes one; script exceptions are
		// logged and the frame goes on, as in Unity.
		internal static object Call(object target, string name, object arg, bool hasArg)
		{
			MethodInfo m0 = Method(target.GetType(), name, 0), m1 = Method(target.GetType(), name, 1);
			MethodInfo m = hasArg ? m1 ?? m0 : m0 ?? m1;
			if (m == null || (m == m1 && !hasArg && m1.GetParameters()[0].ParameterType.IsValueType)) return null;
			object[] args = m == m1 ? new object[] { arg } : null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
		}
		internal static bool Has(object target, string name) { return Method(target.GetType(), name, 0) != null || Method(target.GetType(), name, 1) != null; }

		internal static void Send(GameObject go, string name, object arg, bool hasArg)
		{
			bool any = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Has(c, name)) { any = true; Call(c, name, arg, hasArg); }
			if (!any) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Added(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || c.go.isAsset) return;
			behaviours.Add(b);
			if (c.go.activeInHierarchy) Awake(b);
		}
		static void Awake(Behaviour b)
		{
			if (b.awoken) return;
			if (building) { deferred.Add(b); return; }
			b.awoken = true;
			if (b is MonoBehaviour) Call(b, "Awake", null, false);
		}
		internal static void AwakeHierarchy(GameObject go)
		{
			if (go.isAsset || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) if (c is Behaviour) Awake((Behaviour)c);
			foreach (Transform t in go.transform.children.ToArray()) AwakeHierarchy(t.gameObject);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
		{
			Routine r = new Routine { owner = owner };
			r.stack.Push(e);
			routines.Add(r);
			Step(r);
			return new Coroutine { routine = r };
		}
		static void Step(Routine r)
		{
			while (r.stack.Count > 0)
			{
				bool more;
				try { more = r.stack.Peek().MoveNext(); }
				catch (Exception e) { Debug.LogError(e); r.stack.Clear(); break; }
				if (!more) { r.stack.Pop(); continue; }
				object y = r.stack.Peek().Current;
				// The WWW already finished in its constructor, so the routine goes on in the same
				// frame, whereas Unity resumes it only once the download ends, a frame or more
				// later.
				if (y is WWW) continue;
				if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine) r.waitFor = ((Coroutine)y).routine;
				r.frame = frameCount + 1;
				return;
			}
			r.done = true;
		}

		internal static Object Instantiate(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<GameObject> made = new List<GameObject>();
			Copy(src, map, made);
			foreach (object copy in map.Values.ToArray()) Remap(copy, map);
			GameObject root = (GameObject)map[src];
			root.transform.parent = null;
			root.name = src.name + "(Clone)";
			foreach (GameObject g in made) foreach (Component c in g.components) Added(c);
			return original is GameObject ? root : (Object)map[original];
		}
		static void Copy(GameObject src, Dictionary<object, object> map, List<GameObject> made)
		{
			GameObject g = (GameObject)src.Shallow();
			g.isAsset = prefabMode; g.keep = false; g.seen = false;
			map[src] = g;
			made.Add(g);
			if (!g.isAsset) objects.Add(g);
			foreach (Component c in src.components)
			{
				Component k = (Component)c.Shallow();
				Behaviour b = k as Behaviour;
				if (b != null) { b.awoken = false; b.started = false; }
				map[c] = k;
			}
			foreach (Transform t in src.transform.children) Copy(t.gameObject, map, made);
		}
		// Fields of the copies that point into the original hierarchy point at the matching copies; arrays, lists
		// and dictionaries are copied, so each copy has its own state, as in Unity.
		static void Remap(object copy, Dictionary<object, object> map)
		{
			// Every instance field is walked, private and non-serialized ones too, whereas Unity's
			// Instantiate clones serialized fields only and leaves the rest at their initial
			// values.
			for (Type t = copy.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(copy), m;
					if (v == null) continue;
					if (map.TryGetValue(v, out m)) f.SetValue(copy, m);
					else if (v is Array)
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++) { object e = a.GetValue(i); if (e != null && map.TryGetValue(e, out m)) a.SetValue(m, i); }
						f.SetValue(copy, a);
					}
					else if (v is IList && v.GetType().IsGenericType)
					{
						IList l = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in (IList)v) l.Add(e != null && map.TryGetValue(e, out m) ? m : e);
						f.SetValue(copy, l);
					}
					else if (v is IDictionary && v.GetType().IsGenericType)
					{
						IDictionary d = (IDictionary)Activator.CreateInstance(v.GetType());
						foreach (DictionaryEntry e in (IDictionary)v) d[e.Key] = e.Value;
						f.SetValue(copy, d);
					}
				}
		}

		static void DestroyNow(Object o)
		{
			GameObject g = o as GameObject;
			if (g == null)
			{
				Component c = (Component)o;
				c.destroyed = true;
				c.go.components.Remove(c);
				return;
			}
			foreach (Transform t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
			foreach (Component c in g.components) c.destroyed = true;
			g.destroyed = true;
			objects.Remove(g);
			if (g.transform.parent != null && !g.transform.parent.destroyed) g.transform.parent = null;
		}

		static void Each(string name)
		{
			foreach (Behaviour b in behaviours.ToArray())
				if (b.started && b.Live && b is MonoBehaviour) Call(b, name, null, false);
		}

		internal static void Frame()
		{
			frameCount++;
			Time.time += Time.deltaTime;
			for (int i = 0; i < behaviours.Count; i++)
			{
				Behaviour b = behaviours[i];
				if (b.started || !b.awoken || !b.Live || !(b is MonoBehaviour)) continue;
				b.started = true;
				IEnumerator e = Call(b, "Start", null, false) as IEnumerator;
				if (e != null) StartRoutine((MonoBehaviour)b, e);
			}
			// Sent once to each object with a renderer as soon as any main camera exists, wherever
			// it faces, and OnBecameInvisible never comes, unlike Unity.
			if (Camera.main != null)
				foreach (GameObject g in objects.ToArray())
					if (!g.seen && g.activeInHierarchy && g.renderer != null) { g.seen = true; Message(g, "OnBecameVisible", null, false); }
			if (Input.GetMouseButtonDown(0) && Camera.main != null)
			{
				RaycastHit hit;
				if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) Message(hit.collider.gameObject, "OnMouseDown", null, false);
			}
			// FixedUpdate and the physics step run exactly once per frame here, unlike Unity,
			// where they run as many times as fixed steps fit into the frame's time.
			Each("FixedUpdate");
			Physics.Step();
			Each("Update");
			foreach (Pending p in invokes.ToArray())
			{
				if (p.owner.destroyed) { invokes.Remove(p); continue; }
				if (Time.time < p.at || !p.owner.Live) continue;
				invokes.Remove(p);
				Call(p.owner, p.method, null, false);
			}
			foreach (Routine r in routines.ToArray())
			{
				if (r.done || r.owner.destroyed) { routines.Remove(r); continue; }
				// A routine whose owner is disabled or inactive waits and resumes later, unlike
				// Unity, which keeps running a disabled script's coroutines and stops those of a
				// deactivated object.
				if (!r.owner.Live || frameCount < r.frame || Time.time < r.until || (r.waitFor != null && !r.waitFor.done)) continue;
				r.waitFor = null; r.until = 0;
				Step(r);
			}
			Each("LateUpdate");
			// OnGUI runs once per frame here, unlike Unity, which calls it for each GUI event,
			// layout and repaint included, so several times a frame.
			Each("OnGUI");
			KeyValuePair<Object, float>[] due = destroyQueue.Where(d => Time.time >= d.Value).ToArray();
			foreach (KeyValuePair<Object, float> d in due) { destroyQueue.Remove(d); if (!d.Key.destroyed) DestroyNow(d.Key); }
			if (due.Length > 0) behaviours.RemoveAll(b => b.destroyed);
			Input.EndFrame();
			if (pendingLevel != null) LoadPending();
		}
		/// <summary>An engine message: to the enabled behaviours of an active object, none needed.</summary>
		internal static void Message(GameObject g, string name, object arg, bool hasArg)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && ((Behaviour)c).Live) Call(c, name, arg, hasArg);
		}

		static void LoadPending()
		{
			object want = pendingLevel;
			pendingLevel = null;
			int index = -1;
			foreach (KeyValuePair<int, KeyValuePair<string, Action>> l in levels)
				if (want.Equals(l.Key) || want.Equals(l.Value.Key)) index = l.Key;
			if (index < 0) { Debug.LogError("Level '" + want + "' couldn't be loaded because it has not been added to the build settings."); return; }
			List<GameObject> survivors = objects.Where(g => g.transform.parent == null && g.keep).ToList();
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
			behaviours.RemoveAll(b => b.destroyed);
			invokes.RemoveAll(p => p.owner.destroyed);
			routines.RemoveAll(r => r.owner.destroyed);
			Application.loadedLevel = index;
			Application.loadedLevelName = levels[index].Key;
			building = true;
			levels[index].Value();
			building = false;
			foreach (Behaviour b in deferred.ToArray()) if (b.go.activeInHierarchy) Awake(b);
			deferred.Clear();
			foreach (GameObject g in survivors) if (!g.destroyed) foreach (Transform t in Everything(g.transform)) Message(t.gameObject, "OnLevelWasLoaded", index, true);
		}
		static IEnumerable<Transform> Everything(Transform t)
		{
			yield return t;
			foreach (Transform c in t.children.ToArray()) foreach (Transform d in Everything(c)) yield return d;
		}

		internal static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			foreach (Object o in resources.Values) o.destroyed = true;
			objects.Clear(); behaviours.Clear(); invokes.Clear(); routines.Clear(); destroyQueue.Clear();
			levels.Clear(); resources.Clear(); opened.Clear(); androidCalls.Clear(); deferred.Clear();
			pendingLevel = null; building = prefabMode = false; frameCount = 0;
			Time.time = 0; Time.timeScale = 1;
			Application.loadedLevel = -1; Application.loadedLevelName = "";
			PlayerPrefs.DeleteAll();
			Input.Reset();
			Screen.width = 720; Screen.height = 1280;
			Physics.contacts.Clear();
			Random.seed = 0;
			GUI.color = Color.white; GUI.matrix = Matrix4x4.identity;
		}
	}

	/// <summary>
	/// What Unity's player does, for the example and the tests: levels, frames, input and the recorded calls.
	/// </summary>
	public static class Host
	{
		public static void RegisterLevel(int index, string name, Action build) { World.levels[index] = new KeyValuePair<string, Action>(name, build); }
		public static void RegisterResource(string path, Func<Object> make)
		{
			World.prefabMode = true;
			try { World.resources[path] = make(); }
			finally { World.prefabMode = false; }
		}
		public static void LoadFirstLevel() { Application.LoadLevel(0); World.Frame(); }
		public static void Frame() { World.Frame(); }
		/// <summary>Runs the frames of that many seconds at the unscaled step.</summary>
		public static void Run(float seconds) { for (int i = Mathf.RoundToInt(seconds / 0.02f); i > 0; i--) World.Frame(); }
		public static void Press(float x, float y) { Input.mouse = new Vector3(x, y, 0); Input.down = Input.held = true; }
		public static void Move(float x, float y) { Input.mouse = new Vector3(x, y, 0); }
		public static void Release() { Input.up = true; Input.held = false; }
		public static void Tap(float x, float y) { Press(x, y); World.Frame(); Release(); World.Frame(); }
		public static void Swipe(float x1, float y1, float x2, float y2) { Press(x1, y1); World.Frame(); Move(x2, y2); World.Frame(); Release(); World.Frame(); }
		public static void Key(KeyCode key) { Input.keys.Add(key); }
		public static void Tilt(float x) { Input.acceleration = new Vector3(x, 0, 0); }
		public static void ScreenSize(int width, int height) { Screen.width = width; Screen.height = height; }
		/// <summary>The Android side's UnitySendMessage: the method of the object of that name gets the text.</summary>
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			GameObject g = GameObject.Find(objectName);
			if (g) g.SendMessage(methodName, message);
			else Debug.LogError("UnitySendMessage: object " + objectName + " not found");
		}
		public static void Reset() { World.Reset(); }
		public static List<string> OpenedUrls { get { return World.opened; } }
		public static List<string> AndroidCalls { get { return World.androidCalls; } }
		public static IEnumerable<GameObject> Objects { get { return World.objects.Where(g => g.activeInHierarchy); } }
	}
}
