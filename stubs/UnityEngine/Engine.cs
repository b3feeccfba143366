// Stand-in for the Unity player loop: the host API (Engine) that the start and the tests drive,
// the life cycle messages, coroutines, Invoke timers, destruction, scene loading and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer { public MonoBehaviour owner; public string name; public double due; public float rate; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<(Object obj, double due)> pendingDestroy = new List<(Object, double)>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static string pendingLoad;
		internal static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
		static bool building;

		public static readonly List<Exception> Errors = new List<Exception>();

		public static bool Building
		{
			get => building;
			set
			{
				bool was = building;
				building = value;
				if (was && !value) RefreshAll();
			}
		}

		public static void Register(string scene, Action build)
		{
			if (!sceneOrder.Contains(scene)) sceneOrder.Add(scene);
			builders[scene] = build;
		}
		internal static int SceneIndex(string scene) => sceneOrder.IndexOf(scene);
		internal static string SceneName(int index) => index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : null;

		public static void Load(string scene)
		{
			pendingLoad = null;
			if (!builders.TryGetValue(scene, out Action build))
			{
				Report(new InvalidOperationException("Level '" + scene + "' couldn't be loaded because it has not been registered."));
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentT == null && !go.keep && !go.prefab) DestroyNow(go, true);
			pendingDestroy.RemoveAll(p => !Object.Alive(p.obj));
			List<MonoBehaviour> survivors = new List<MonoBehaviour>();
			foreach (MonoBehaviour mb in behaviours) if (!mb.destroyed && mb.gameObject.Live) survivors.Add(mb);
			Application.loadedLevelName = scene;
			Application.loadedLevel = SceneIndex(scene);
			Time.levelLoadTime = Time.time;
			building = true;
			try { build(); }
			catch (Exception e) { Report(e); }
			finally { building = false; }
			RefreshAll();
			foreach (MonoBehaviour mb in survivors)
				if (!mb.destroyed) Call(mb, "OnLevelWasLoaded", Application.loadedLevel);
			foreach (AsyncOperation op in pendingOps.ToArray()) { op.progress = 1; op.isDone = true; }
			pendingOps.Clear();
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = 1f / 30f;
			Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			Time.now += Time.timeScale / 30.0;
			Time.realNow += 1 / 30.0;

			RunStarts();
			if (Time.timeScale > 0) Each("FixedUpdate");
			Each("Update");
			foreach (Coroutine c in routines.ToArray())
				if (!c.done && c.steppedFrame != Time.frameCount && Ready(c)) Step(c);
			foreach (Timer t in timers.ToArray())
			{
				if (t.due > Time.now + 1e-6 || !timers.Contains(t)) continue;
				if (t.rate < 0) timers.Remove(t); else t.due += Math.Max(t.rate, 1e-4f);
				if (!t.owner.destroyed) Call(t.owner, t.name, null);
			}
			Each("LateUpdate");
			Each("OnGUI");
			foreach (var p in pendingDestroy.ToArray())
			{
				if (p.due > Time.now + 1e-6) continue;
				pendingDestroy.Remove(p);
				DestroyNow(p.obj, true);
			}
			Input.EndFrame();
			if (pendingLoad != null) Load(pendingLoad);
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds * 30f);
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			foreach (Coroutine c in routines) c.done = true;
			routines.Clear();
			timers.Clear();
			pendingDestroy.Clear();
			pendingOps.Clear();
			pendingLoad = null;
			building = false;
			Errors.Clear();
			Time.ResetState();
			Input.ResetState();
			Application.ResetState();
			Random.InitState(12345);
			Screen.ResetState();
			Social.ResetState();
			AudioSource.ClipsPlayed.Clear();
			Handheld.ResetState();
			AudioListener.volume = 1;
			AudioListener.pause = false;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			GUI.color = Color.white;
			GUI.depth = 0;
		}

		public static void MakePrefab(GameObject go)
		{
			if (go.transform.parentT != null)
			{
				go.transform.parentT.children.Remove(go.transform);
				go.transform.parentT = null;
			}
			go.prefab = true;
		}

		public static void Set(object target, string field, object value)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(target, Convert(value, f.FieldType)); return; }
				PropertyInfo p = t.GetProperty(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType)); return; }
			}
			throw new MissingFieldException(target.GetType().Name, field);
		}

		static object Convert(object v, Type to)
		{
			if (v == null || to.IsInstanceOfType(v)) return v;
			if (v is IEnumerable seq && !(v is string) && (to.IsArray || (to.IsGenericType && to.GetGenericTypeDefinition() == typeof(List<>))))
			{
				Type et = to.IsArray ? to.GetElementType() : to.GetGenericArguments()[0];
				List<object> items = new List<object>();
				foreach (object o in seq) items.Add(Convert(o, et));
				if (to.IsArray)
				{
					Array a = Array.CreateInstance(et, items.Count);
					for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
					return a;
				}
				IList l = (IList)Activator.CreateInstance(to);
				foreach (object o in items) l.Add(o);
				return l;
			}
			if (v is GameObject go && typeof(Component).IsAssignableFrom(to)) return go.GetComponent(to);
			if (v is Component c && to == typeof(GameObject)) return c.gameObject;
			if (to.IsEnum) return Enum.ToObject(to, v);
			return System.Convert.ChangeType(v, to, System.Globalization.CultureInfo.InvariantCulture);
		}

		// ---------------- exceptions and messages ----------------

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
			string where = "";
			if (e.StackTrace != null)
				foreach (string line in e.StackTrace.Split('\n'))
					if (line.Trim().Length > 0) { where = "\n" + line.TrimEnd(); break; }
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + where);
			Errors.Add(e);
		}

		static MethodInfo FindMethod(Type type, string name, bool hasArg)
		{
			if (methods.TryGetValue((type, name, hasArg), out MethodInfo found)) return found;
			MethodInfo best = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && best == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.GetParameters().Length > 1 || m.IsGenericMethodDefinition) continue;
					if (best == null || (m.GetParameters().Length == 1) == hasArg) best = m;
				}
			methods[(type, name, hasArg)] = best;
			return best;
		}

		internal static bool Has(MonoBehaviour mb, string name) => FindMethod(mb.GetType(), name, false) != null;

		// Runs the named method; its result, or null when missing or throwing.
		internal static object Invoke(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, value != null);
			if (m == null) return null;
			object[] args = Array.Empty<object>();
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				args = new[] { value == null && pt.IsValueType ? Activator.CreateInstance(pt) : value };
			}
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Report(e); return null; }
			catch (ArgumentException e) { Report(e); return null; }
		}

		// A message: runs the method when the type has it (an IEnumerator result runs as a coroutine).
		internal static bool Call(MonoBehaviour mb, string name, object value)
		{
			if (FindMethod(mb.GetType(), name, value != null) == null) return false;
			if (Invoke(mb, name, value) is IEnumerator e) StartRoutine(mb, e, name);
			return true;
		}
		internal static bool Call(MonoBehaviour mb, string name, object value, bool any) => Call(mb, name, value);

		// ---------------- life cycle ----------------

		internal static void Refresh(GameObject go)
		{
			if (building) return;
			foreach (MonoBehaviour mb in go.transform.Collect<MonoBehaviour>(true, true)) Refresh(mb);
		}

		internal static void RefreshAll()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray()) Refresh(mb);
		}

		internal static void Refresh(MonoBehaviour mb)
		{
			if (building || mb.destroyed) return;
			if (mb.gameObject.Live && !mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null);
			}
			if (mb.destroyed) return;
			bool on = mb.gameObject.Live && mb.enabledFlag && mb.awoken;
			if (on && !mb.onEnabledCalled)
			{
				mb.onEnabledCalled = true;
				Call(mb, "OnEnable", null);
			}
			else if (!on && mb.onEnabledCalled)
			{
				mb.onEnabledCalled = false;
				Call(mb, "OnDisable", null);
			}
			if (!mb.gameObject.Live) mb.StopAllCoroutines();
		}

		static bool Running(MonoBehaviour mb) => !mb.destroyed && mb.enabledFlag && mb.started && mb.gameObject.Live;

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.started && mb.awoken && !mb.destroyed && mb.enabledFlag && mb.gameObject.Live)
				{
					mb.started = true;
					Call(mb, "Start", null);
				}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Running(mb)) Call(mb, message, null);
		}

		// ---------------- coroutines ----------------

		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!mb.gameObject.Live)
			{
				Debug.Log("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = mb, routine = routine, methodName = name };
			mb.coroutines.Add(c);
			routines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopRoutine(Coroutine c)
		{
			c.done = true;
			c.owner.coroutines.Remove(c);
			routines.Remove(c);
		}

		static bool Ready(Coroutine c)
		{
			if (c.resumeAt > Time.now + 1e-6) return false;
			switch (c.waitOn)
			{
				case Coroutine child: return child.done;
				case AsyncOperation op: return op.isDone;
				case CustomYieldInstruction y: return !y.keepWaiting;
				default: return true;
			}
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				c.steppedFrame = Time.frameCount;
				c.waitOn = null;
				c.resumeAt = 0;
				bool more;
				try { more = c.routine.MoveNext(); }
				catch (Exception e) { Report(e); more = false; }
				if (c.done) return;
				if (!more) { Finish(c); return; }
				switch (c.routine.Current)
				{
					case WaitForSeconds w:
						c.resumeAt = Time.now + w.seconds;
						return;
					case Coroutine child:
						if (child.done) continue;
						child.waiter = c;
						c.waitOn = child;
						return;
					case AsyncOperation op:
						c.waitOn = op;
						return;
					case CustomYieldInstruction y:
						c.waitOn = y;
						return;
					case IEnumerator e:
						Coroutine nested = StartRoutine(c.owner, e, null);
						if (nested == null || nested.done) continue;
						nested.waiter = c;
						c.waitOn = nested;
						return;
					default:
						return;
				}
			}
		}

		static void Finish(Coroutine c)
		{
			StopRoutine(c);
			Coroutine w = c.waiter;
			if (w != null && !w.done && w.waitOn == c && w.resumeAt <= Time.now + 1e-6) Step(w);
		}

		// ---------------- destruction ----------------

		internal static void DestroyNow(Object obj, bool messages)
		{
			if (!Object.Alive(obj)) return;
			if (obj is GameObject go)
			{
				List<GameObject> all = new List<GameObject>();
				foreach (Transform t in go.transform.Collect<Transform>(true, true)) all.Add(t.gameObject);
				if (messages)
					foreach (GameObject g in all)
						foreach (Component c in g.components.ToArray())
							if (c is MonoBehaviour mb) DestroyBehaviour(mb);
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components)
					{
						c.destroyed = true;
						if (c is MonoBehaviour mb) Forget(mb);
					}
					g.destroyed = true;
					objects.Remove(g);
				}
				go.transform.parentT?.children.Remove(go.transform);
				go.transform.parentT = null;
			}
			else if (obj is Component comp && !(obj is Transform))
			{
				if (comp is MonoBehaviour mb && messages) DestroyBehaviour(mb);
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				if (comp is MonoBehaviour m2) Forget(m2);
			}
			else if (!(obj is Transform)) obj.destroyed = true;
		}

		static void DestroyBehaviour(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			if (mb.onEnabledCalled)
			{
				mb.onEnabledCalled = false;
				Call(mb, "OnDisable", null);
			}
			if (mb.awoken) Call(mb, "OnDestroy", null);
		}

		static void Forget(MonoBehaviour mb)
		{
			mb.StopAllCoroutines();
			timers.RemoveAll(t => t.owner == mb);
			behaviours.Remove(mb);
		}

		// ---------------- Instantiate ----------------

		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Transform parent, bool setPose, Vector3 pos, Quaternion rot)
		{
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				Object copy = original.CloneAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> pairs = new List<Component>();
			GameObject root = CopyTree(src, null, map, pairs);
			foreach (Component c in pairs)
			{
				Component copy = (Component)map[c];
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Fields))
						f.SetValue(copy, Remap(f.GetValue(c), map));
			}
			root.name = src.name + "(Clone)";
			if (parent != null)
			{
				root.transform.parentT = parent;
				parent.children.Add(root.transform);
			}
			if (setPose)
			{
				root.transform.position = pos;
				root.transform.rotation = rot;
			}
			Refresh(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
		{
			GameObject go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelfFlag = src.activeSelfFlag };
			Transform st = src.transform, t = go.transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			map[src] = go;
			map[st] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				if (c is Behaviour b) ((Behaviour)copy).enabledFlag = b.enabledFlag;
				go.components.Add(copy);
				if (copy is MonoBehaviour mb) behaviours.Add(mb);
				map[c] = copy;
				pairs.Add(c);
			}
			foreach (Transform ch in st.children.ToArray()) CopyTree(ch.gameObject, t, map, pairs);
			return go;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case Object o:
					return map.TryGetValue(o, out Object m) ? m : o;
				case Array a when a.Rank == 1:
					Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
					return na;
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					IList nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object o in l) nl.Add(Remap(o, map));
					return nl;
				case IDictionary d when v.GetType().IsGenericType:
					IDictionary nd = (IDictionary)Activator.CreateInstance(v.GetType());
					foreach (DictionaryEntry e in d) nd[e.Key] = e.Value;
					return nd;
				default:
					return v;
			}
		}

		// Unity's serializer gives a script's serialized fields empty strings, arrays and lists, never null.
		internal static void FillSerialized(object o, int depth = 0)
		{
			Type stop = o is Component ? typeof(MonoBehaviour) : typeof(object);
			for (Type t = o.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.GetValue(o) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(o, "");
					else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
					else if (depth < 5 && ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
						&& ft.IsSerializable && !ft.IsAbstract && !(ft.Namespace ?? "").StartsWith("System") && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						object inner = Activator.CreateInstance(ft);
						FillSerialized(inner, depth + 1);
						f.SetValue(o, inner);
					}
				}
		}
	}
}
