// Stand-in for the Unity player's core: the scene's objects, Awake/Start and the frame loop in Unity's
// order, coroutines, trigger overlaps, Instantiate and Destroy, and scene loading. Engine is the part
// the host (the player) drives; the game itself only sees Unity's own API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static TextWriter Output = Console.Out;
		public static readonly List<string> Errors = new List<string>();
		public static string CurrentScene { get; private set; }
		public static bool QuitRequested { get; internal set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Collider> colliders = new List<Collider>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, Action> loaders = new Dictionary<string, Action>();
		static HashSet<long> overlaps = new HashSet<long>();
		static List<Component> awakeQueue;
		static string pendingLevel;
		internal static double time;
		internal static int frame;

		public static void Print(string line) { Output.WriteLine(line); }

		public static void RegisterScene(string name, Action build) { loaders[name] = build; }
		public static IEnumerable<GameObject> SceneObjects { get { return objects.FindAll(g => !g.destroyed); } }

		// Takes an object and its children out of the scene: no messages, not found, until Instantiate copies it.
		public static GameObject MakePrefab(GameObject go)
		{
			go.isPrefab = true;
			List<GameObject> tree = new List<GameObject>();
			Collect(go.transform, tree);
			foreach (GameObject g in tree)
			{
				objects.Remove(g);
				foreach (Component c in g.components)
				{
					if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
					if (c is Collider) colliders.Remove((Collider)c);
					if (awakeQueue != null) awakeQueue.Remove(c);
				}
			}
			return go;
		}

		internal static void RegisterObject(GameObject go) { objects.Add(go); }

		static bool InScene(GameObject go) { return !go.transform.root.go.isPrefab; }

		internal static void ComponentAdded(Component c)
		{
			if (!(c is MonoBehaviour || c is AudioSource || c is Collider) || !InScene(c.go)) return;
			if (c is Collider) { colliders.Add((Collider)c); return; }
			if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			if (awakeQueue != null) awakeQueue.Add(c);
			else Wake(c);
		}

		static void Wake(Component c)
		{
			AudioSource a = c as AudioSource;
			if (a != null && a.playOnAwake && a.go.activeInHierarchy) a.Play();
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken || b.destroyed || !b.go.activeInHierarchy) return;
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled) Call(b, "OnEnable");
		}

		internal static List<GameObject> Inactive(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(go.transform, tree);
			return tree.FindAll(g => !g.activeInHierarchy);
		}

		// Objects that have just become active: Awake for scripts that waited on them, else OnEnable.
		internal static void Activated(List<GameObject> wereInactive)
		{
			if (awakeQueue != null) return;
			foreach (GameObject g in wereInactive)
			{
				if (!g.activeInHierarchy || !InScene(g)) continue;
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null) continue;
					if (!b.awoken) Wake(b);
					else if (b.enabled) Call(b, "OnEnable");
				}
			}
		}

		static void Collect(Transform t, List<GameObject> into)
		{
			into.Add(t.go);
			foreach (Transform c in t.children) Collect(c, into);
		}

		// ---- messages ----
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		static void Call(MonoBehaviour b, string message, params object[] args)
		{
			Call(b, FindMethod(b.GetType(), message), message, args);
		}

		static void Call(MonoBehaviour b, MethodInfo m, string message, params object[] args)
		{
			if (m == null) return;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
				if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException e) { Report(b, message, e.InnerException); }
		}

		static void Report(MonoBehaviour b, string where, Exception e)
		{
			string line = "exception in " + b.GetType().Name + "." + where + " (" + b.name + "): " + e.GetType().Name + ": " + e.Message;
			Errors.Add(line + "\n" + e.StackTrace);
			Print(line);
		}

		static bool Runs(MonoBehaviour b) { return b.awoken && b.enabled && !b.destroyed && b.go.activeInHierarchy; }

		// ---- the frame ----
		public static void Step(float dt)
		{
			Time.deltaTime = dt;
			time += dt;
			frame++;
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (Runs(b) && !b.started) { b.started = true; Call(b, "Start"); }
			Each("FixedUpdate");
			Triggers();
			Each("Update");
			RunCoroutines();
			Each("LateUpdate");
			GUILayout.BeginFrame();
			// OnGUI runs once per frame here, while Unity calls it at least twice per frame, for
			// its layout and repaint events.
			Each("OnGUI");
			GUILayout.EndFrame();
			DoDestroys();
			Input.EndFrame();
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadScene(level); }
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				MethodInfo m = FindMethod(b.GetType(), message);
				if (m != null && b.started && Runs(b)) Call(b, m, message);
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			co.lastFrame = frame;
			while (co.stack.Count > 0)
			{
				bool more;
				try { more = co.stack.Peek().MoveNext(); }
				catch (Exception e) { Report(co.owner, "coroutine", e); co.done = true; return; }
				if (!more) { co.stack.Pop(); continue; }
				object y = co.stack.Peek().Current;
				// Only WaitForSeconds, nested routines and other coroutines are understood, and
				// any other yield, WaitForEndOfFrame included, waits one frame, whereas Unity
				// resumes WaitForEndOfFrame later in the same frame.
				if (y is WaitForSeconds) co.resumeAt = time + ((WaitForSeconds)y).seconds - 1e-6;
				else if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				else if (y is Coroutine) co.waitFor = (Coroutine)y;
				return;
			}
			co.done = true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
				if (co.lastFrame == frame || time < co.resumeAt) continue;
				if (co.waitFor != null) { if (!co.waitFor.done) continue; co.waitFor = null; }
				Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- triggers: box colliders of active objects that begin to overlap ----
		static void Triggers()
		{
			// Only OnTriggerEnter is sent here and no Rigidbody is required, while Unity sends
			// trigger messages only when one of the pair has a Rigidbody and also sends
			// OnTriggerStay and OnTriggerExit.
			List<Collider> all = colliders.FindAll(c => c.enabled && !c.destroyed && c.go.activeInHierarchy);
			foreach (Collider c in all) c.Measure();
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			foreach (Collider a in all)
			{
				if (!Listens(a.go)) continue;
				foreach (Collider b in all)
				{
					if (ReferenceEquals(a.root, b.root) || !a.Overlaps(b)) continue;
					long key = Key(a, b);
					if (!now.Add(key)) continue;
					if (!overlaps.Contains(key)) entered.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			}
			overlaps = now;
			foreach (KeyValuePair<Collider, Collider> p in entered)
			{
				Send(p.Key.go, p.Value);
				Send(p.Value.go, p.Key);
			}
		}

		static long Key(Collider a, Collider b)
		{
			long x = a.id, y = b.id;
			return x < y ? (x << 32) | y : (y << 32) | x;
		}

		static bool Listens(GameObject g)
		{
			foreach (Component c in g.components)
				if (c is MonoBehaviour && FindMethod(c.GetType(), "OnTriggerEnter") != null) return true;
			return false;
		}

		static void Send(GameObject g, Collider other)
		{
			if (g.destroyed) return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed) Call((MonoBehaviour)c, "OnTriggerEnter", other);
		}

		// ---- Instantiate ----
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CloneTree(src, null, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			List<GameObject> tree = new List<GameObject>();
			Collect(copy.transform, tree);
			foreach (GameObject g in tree)
			{
				objects.Add(g);
				foreach (Component c in g.components) ComponentAdded(c);
			}
			return original is GameObject ? (Object)copy : map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject g = new GameObject(src.name, false);
			g.tag = src.tag;
			g.activeSelfFlag = src.activeSelfFlag;
			map[src] = g;
			map[src.transform] = g.transform;
			Transform t = g.transform, st = src.transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (parent != null) { t.mParent = parent; parent.children.Add(t); }
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in st.children)
				if (!child.destroyed) CloneTree(child.go, t, map, pairs);
			return g;
		}

		// Unity's rules: public and [SerializeField] fields; references into the copied hierarchy point at the copies.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					bool engineField = t.Assembly == typeof(Engine).Assembly;
					if (!f.IsPublic && !engineField && f.GetCustomAttribute<SerializeField>() == null) continue;
					object v;
					if (Remap(f.GetValue(from), f.FieldType, map, out v)) f.SetValue(to, v);
				}
		}

		static bool Remap(object v, Type type, Dictionary<Object, Object> map, out object result)
		{
			result = v;
			if (v == null) return !type.IsValueType;
			if (v is Object)
			{
				Object m;
				if (map.TryGetValue((Object)v, out m)) result = m;
				return true;
			}
			if (type.IsArray)
			{
				Type et = type.GetElementType();
				Array a = (Array)v, n = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (!Remap(a.GetValue(i), et, map, out e)) return false;
					n.SetValue(e, i);
				}
				result = n;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = type.GetGenericArguments()[0];
				IList l = (IList)v, n = (IList)Activator.CreateInstance(type);
				foreach (object o in l)
				{
					object e;
					if (!Remap(o, et, map, out e)) return false;
					n.Add(e);
				}
				result = n;
				return true;
			}
			// An instance of a plain class gives false, so such a field keeps the copy's initial
			// value, where Unity copies a [Serializable] class field by field into the clone.
			return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || type.IsEnum;
		}

		// ---- Destroy ----
		internal static void QueueDestroy(Object obj, float t)
		{
			if (Object.Alive(obj)) destroys.Add(new KeyValuePair<Object, double>(obj, time + t));
		}

		static void DoDestroys()
		{
			List<KeyValuePair<Object, double>> due = destroys.FindAll(d => d.Value <= time + 1e-6);
			destroys.RemoveAll(d => d.Value <= time + 1e-6);
			foreach (KeyValuePair<Object, double> d in due) DestroyNow(d.Key);
			destroys.RemoveAll(d => d.Key.destroyed);
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			colliders.RemoveAll(c => c.destroyed);
		}

		/// <summary>
		/// Destroying sends neither OnDisable nor OnDestroy, unlike Unity, which calls both on the
		/// scripts being destroyed.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				c.destroyed = true;
				c.go.components.Remove(c);
				return;
			}
			if (go.transform.mParent != null) go.transform.mParent.children.Remove(go.transform);
			MarkDestroyed(go.transform);
		}

		static void MarkDestroyed(Transform t)
		{
			t.go.destroyed = true;
			foreach (Component c in t.go.components) c.destroyed = true;
			foreach (Transform c in t.children) MarkDestroyed(c);
		}

		// ---- scenes ----
		internal static void RequestLoad(string name) { pendingLevel = name; }

		// Clears the old scene and builds the named one; its objects get Awake once all are built.
		public static void LoadScene(string name)
		{
			ClearScene();
			Action build;
			if (!loaders.TryGetValue(name, out build))
			{
				Print("scene " + name + " is not built");
				return;
			}
			CurrentScene = name;
			Print("scene: " + name);
			awakeQueue = new List<Component>();
			try { build(); }
			finally
			{
				List<Component> queue = awakeQueue;
				awakeQueue = null;
				foreach (Component c in queue) Wake(c);
			}
		}

		static void ClearScene()
		{
			// Loading a scene drops every object the same way, with no OnDisable or OnDestroy,
			// where Unity sends both to the objects of the unloaded scene.
			foreach (GameObject g in objects) MarkDestroyed(g.transform);
			objects.Clear();
			behaviours.Clear();
			colliders.Clear();
			coroutines.Clear();
			destroys.Clear();
			overlaps.Clear();
			Input.Clear();
		}

		// Forgets everything, statics of the engine included; for a fresh start in tests.
		public static void Reset()
		{
			ClearScene();
			loaders.Clear();
			Errors.Clear();
			CurrentScene = null;
			QuitRequested = false;
			pendingLevel = null;
			time = 0;
			frame = 0;
			Time.deltaTime = 0.02f;
			GUILayout.Press(null);
			Application.platform = RuntimePlatform.WindowsPlayer;
		}
	}
}
