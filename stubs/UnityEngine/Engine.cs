// Stands in for the Unity engine: the player loop (scenes, object lifecycle, coroutines, Invoke, destruction).
// Engine is the Unity player's own part: the scene table, the frame loop, and a reset for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static partial class Engine
	{
		class Invocation { public MonoBehaviour owner; public string method; public float due; }

		static readonly Dictionary<string, Type[]> scenes = new Dictionary<string, Type[]>();
		static readonly Dictionary<string, Action> sceneLayouts = new Dictionary<string, Action>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingLevel;
		static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
		internal static string loadedLevel = "";
		internal static bool building;
		internal static bool quitRequested;
		static int suspended;

		public static void RegisterScene(string name, params Type[] rootScripts) { scenes[name] = rootScripts; }
		// What else the scene file holds: run once its root scripts and their placeholders are built, before anything awakes.
		public static void LayoutScene(string name, Action layout) { sceneLayouts[name] = layout; }

		public static void Tick()
		{
			Time.lastFrameTime = Time.frameCount == 0 ? Time.realtimeSinceStartup : Time.frameTime;
			Time.frameTime = Time.realtimeSinceStartup;
			Time.frameCount++;
			FlushDestroys();
			if (pendingLevel != null) LoadPending();
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			MonoBehaviour[] all = behaviours.ToArray();
			foreach (MonoBehaviour b in all)
				if (!b.destroyed && b.awoken && !b.started && b.isActiveAndEnabled)
				{
					b.started = true;
					IEnumerator routine = CallMessage(b, "Start", null, false) as IEnumerator;
					if (routine != null) StartCoroutine(b, routine);
				}
			// FixedUpdate runs once per frame here, not at Unity's fixed time step.
			Each(all, "FixedUpdate");
			Each(all, "Update");
			RunInvokes();
			ResumeCoroutines(false);
			Each(all, "LateUpdate");
			// OnGUI runs once per frame here, while Unity calls it for each GUI event, such as
			// layout and repaint.
			Each(all, "OnGUI");
			ResumeCoroutines(true);
			FlushDestroys();
		}

		public static bool Run(Func<bool> until, double timeoutSeconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!until())
			{
				if (quitRequested || watch.Elapsed.TotalSeconds > timeoutSeconds) return false;
				Tick();
				Thread.Sleep(5);
			}
			return true;
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			quitRequested = false;
			Time.timeScale = 1f;
			invokes.Clear();
			doomed.Clear();
			scenes.Clear();
			sceneLayouts.Clear();
			prefabs.Clear();
			prefabLayouts.Clear();
			slots.Clear();
			pendingLevel = null;
			pendingOps.Clear();
			loadedLevel = "";
			suspended = 0;
			building = false;
			Resources.cache.Clear();
			PlayerPrefs.data = null;
		}

		static void Each(MonoBehaviour[] all, string message)
		{
			foreach (MonoBehaviour b in all)
				if (!b.destroyed && b.started && b.isActiveAndEnabled) CallMessage(b, message, null, false);
		}

		// ---- scenes ----

		internal static AsyncOperation LoadLevel(string name)
		{
			pendingLevel = name;
			AsyncOperation op = new AsyncOperation();
			pendingOps.Add(op);
			return op;
		}

		static void LoadPending()
		{
			string name = pendingLevel;
			pendingLevel = null;
			Console.Out.WriteLine("Loading scene: " + name);
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			loadedLevel = name;
			Type[] scripts;
			if (scenes.TryGetValue(name, out scripts))
			{
				suspended++;
				try
				{
					foreach (Type t in scripts)
					{
						GameObject go = new GameObject(t.Name);
						go.isPlaceholder = true;
						AddComponent(go, t, 0, null);
					}
					Action layout;
					if (sceneLayouts.TryGetValue(name, out layout)) layout();
				}
				finally { suspended--; }
				foreach (GameObject go in Objects()) if (go.transform.parent == null && !go.keepOnLoad) Awaken(go);
			}
			foreach (AsyncOperation op in pendingOps) op.isDone = true;
			pendingOps.Clear();
		}

		// ---- objects and components ----

		internal static void AddTransform(GameObject go)
		{
			Transform t = new Transform();
			t.go = go;
			go.components.Add(t);
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> Objects()
		{
			foreach (GameObject go in objects.ToArray()) if (!go.destroyed) yield return go;
		}

		static Component Attach(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			if (go.inScene && c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			return c;
		}

		internal static Component AddComponent(GameObject go, Type type, int depth, List<Type> chain)
		{
			if (go.destroyed || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
			if (type == typeof(Transform)) return go.transform;
			suspended++;
			Component c;
			try
			{
				foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
					if (Find(go, rc.m_Type0) == null) AddComponent(go, rc.m_Type0, depth, chain);
				c = Attach(go, type);
				List<Type> inner = chain == null ? new List<Type>() : new List<Type>(chain);
				inner.Add(type);
				Fill(c, depth, inner);
			}
			finally { suspended--; }
			if (go.activeInHierarchy) Awaken(go);
			return c;
		}

		internal static Component Find(GameObject go, Type type)
		{
			foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		internal static Component PlaceholderComponent(GameObject go, Type type)
		{
			if (!go.isPlaceholder || go.destroyed) return null;
			return AddComponent(go, type, 1, null);
		}

		internal static T[] Cast<T>(Component[] list) { return Array.ConvertAll(list, c => (T)(object)c); }

		internal static void Collect(Transform t, Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive)
				for (Transform p = t; p != null; p = p.parent) if (!p.gameObject.active) return;
			CollectDown(t, type, includeInactive, list);
		}

		static void CollectDown(Transform t, Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !t.gameObject.active) return;
			foreach (Component c in t.gameObject.components)
				if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
			foreach (Transform child in t.children.ToArray()) CollectDown(child, type, includeInactive, list);
		}

		internal static List<Object> FindAll(Type type, bool includeInactive)
		{
			List<Object> found = new List<Object>();
			List<GameObject> pool = new List<GameObject>(Objects());
			if (includeInactive)
				foreach (Object o in Resources.cache.Values)
				{
					GameObject root = o is GameObject ? (GameObject)o : o is Component ? ((Component)o).gameObject : null;
					if (root == null) { if (type.IsInstanceOfType(o)) found.Add(o); continue; }
					List<Component> ts = new List<Component>();
					Collect(root.transform, typeof(Transform), true, ts);
					foreach (Component t in ts) pool.Add(t.gameObject);
				}
			foreach (GameObject go in pool)
			{
				if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			}
			return found;
		}

		internal static GameObject FindGameObject(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject go in Objects())
			{
				if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = parts.Length - 2;
				for (; i >= 0; i--)
				{
					t = t.parent;
					if (t == null || t.gameObject.name != parts[i]) break;
				}
				if (i < 0 && (!path.StartsWith("/") || t.parent == null)) return go;
			}
			return null;
		}

		internal static void SetInScene(Transform t, bool inScene)
		{
			GameObject go = t.gameObject;
			go.inScene = inScene;
			if (inScene)
			{
				objects.Add(go);
				foreach (Component c in go.components) if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			}
			foreach (Transform child in t.children) SetInScene(child, inScene);
		}

		internal static void KeepOnLoad(Object obj)
		{
			GameObject go = obj is GameObject ? (GameObject)obj : obj is Component ? ((Component)obj).gameObject : null;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		// ---- lifecycle ----

		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			if (suspended > 0) return;
			bool now = go.activeInHierarchy;
			if (now && !wasActive) Awaken(go);
			else if (!now && wasActive) Deactivate(go);
		}

		internal static void Awaken(GameObject go)
		{
			if (suspended > 0 || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (!go.activeInHierarchy) return;
				if (b == null || b.destroyed) continue;
				if (!b.awoken)
				{
					b.awoken = true;
					CallMessage(b, "Awake", null, false);
				}
				if (b.enabled && !b.onEnabled && !b.destroyed && go.activeInHierarchy)
				{
					b.onEnabled = true;
					CallMessage(b, "OnEnable", null, false);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.active) Awaken(child.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) continue;
				StopCoroutines(b, x => true);
				if (b.onEnabled)
				{
					b.onEnabled = false;
					CallMessage(b, "OnDisable", null, false);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.active) Deactivate(child.gameObject);
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			MonoBehaviour b = behaviour as MonoBehaviour;
			if (b == null || suspended > 0 || !b.awoken || b.go == null || !b.go.activeInHierarchy) return;
			if (b.enabled && !b.onEnabled)
			{
				b.onEnabled = true;
				CallMessage(b, "OnEnable", null, false);
			}
			else if (!b.enabled && b.onEnabled)
			{
				b.onEnabled = false;
				CallMessage(b, "OnDisable", null, false);
			}
		}

		// ---- destruction ----

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null) return;
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.frameTime + delay));
		}

		static void FlushDestroys()
		{
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (d.Value <= Time.frameTime)
				{
					doomed.Remove(d);
					DestroyNow(d.Key);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				if (go.activeInHierarchy) Deactivate(go);
				go.transform.SetParentRaw(null);
				Kill(go);
			}
			else if (comp is Transform)
				Debug.LogError("Destroying the transform component is not permitted.");
			else if (comp != null)
			{
				MonoBehaviour b = comp as MonoBehaviour;
				if (b != null)
				{
					StopCoroutines(b, x => true);
					if (b.onEnabled) { b.onEnabled = false; CallMessage(b, "OnDisable", null, false); }
					if (b.awoken) CallMessage(b, "OnDestroy", null, false);
				}
				comp.destroyed = true;
				if (comp.go != null) comp.go.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		static void Kill(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null)
				{
					StopCoroutines(b, x => true);
					invokes.RemoveAll(i => i.owner == b);
					if (b.awoken && !b.destroyed) CallMessage(b, "OnDestroy", null, false);
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
		}

		// ---- messages ----

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) { found = m; break; }
			methods[key] = found;
			return found;
		}

		internal static object CallMessage(MonoBehaviour b, string name, object arg, bool withArg)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			try
			{
				if (ps.Length == 0) return m.Invoke(b, null);
				return m.Invoke(b, new[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogError("Failed to call function " + name + " of class " + b.GetType().Name + ": " + e.Message);
			}
			return null;
		}

		internal static bool Send(GameObject go, string name, object arg)
		{
			bool got = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed || FindMethod(b.GetType(), name) == null) continue;
				got = true;
				CallMessage(b, name, arg, true);
			}
			return got;
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (owner.go == null || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more || c.done) { c.done = true; return; }
			object y = c.routine.Current;
			c.yieldFrame = Time.frameCount;
			if (y is WaitForSeconds) c.resumeAt = Time.frameTime + ((WaitForSeconds)y).seconds;
			else if (y is IEnumerator) y = StartCoroutine(c.owner, (IEnumerator)y);
			c.waitingOn = y;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				object y = c.waitingOn;
				bool ready;
				if (y is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (y is WaitForSeconds) ready = Time.frameTime >= c.resumeAt && Time.frameCount > c.yieldFrame;
				else if (y is WWW) ready = ((WWW)y).isDone;
				else if (y is AsyncOperation) ready = ((AsyncOperation)y).isDone;
				else if (y is Coroutine) ready = ((Coroutine)y).done;
				else ready = Time.frameCount > c.yieldFrame;
				if (ready) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == owner && match(c)) c.done = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new Invocation { owner = owner, method = method, due = Time.frameTime + delay });
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.frameTime < i.due) continue;
				invokes.Remove(i);
				CallMessage(i.owner, i.method, null, false);
			}
		}
	}
}
