// Stand-in for the Unity player loop: the host API (Engine) that the start and the tests drive,
// the life cycle messages, coroutines, Invoke timers, destruction, scene loading and Instantiate.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer { public MonoBehaviour owner; public string name; public double due; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
		internal static string pendingLoad;
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static bool building;
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// Exceptions thrown by script messages and coroutines, caught and printed as Unity logs them.
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void Register(string scene, Action build)
		{
			if (!sceneOrder.Contains(scene)) sceneOrder.Add(scene);
			builders[scene] = build;
		}

		// Destroys the scene (not DontDestroyOnLoad objects, not prefabs), builds the new one, then
		// Awake / OnEnable for it and OnLevelWasLoaded for the survivors.
		public static void Load(string scene)
		{
			pendingLoad = null;
			if (!builders.TryGetValue(scene, out Action build))
			{
				Report(new InvalidOperationException("Level '" + scene + "' couldn't be loaded because it has not been registered."));
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentT == null && !go.keep && !go.prefab) DestroyNow(go);
			List<MonoBehaviour> survivors = behaviours.FindAll(mb => mb.gameObject.Live);
			Application.loadedLevelName = scene;
			Application.loadedLevel = sceneOrder.IndexOf(scene);
			Time.levelLoadTime = Time.time;
			building = true;
			try { build(); }
			catch (Exception e) { Report(e); }
			finally { building = false; }
			RefreshAll();
			foreach (MonoBehaviour mb in survivors)
				if (!mb.destroyed) Call(mb, "OnLevelWasLoaded", Application.loadedLevel);
			foreach (AsyncOperation op in pendingOps) { op.progress = 1; op.isDone = true; }
			pendingOps.Clear();
		}

		// One frame of 1/30 s.
		public static void Frame()
		{
			Time.frameCount++;
			// Every frame advances exactly 1/30 s of unscaled time, whereas Unity's frame time
			// follows the real frame rate and varies from frame to frame.
			Time.unscaledDeltaTime = 1f / 30f;
			Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			Time.now += Time.timeScale / 30.0;
			Time.realNow += 1 / 30.0;

			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.started && mb.awoken && !mb.destroyed && mb.enabledFlag && mb.gameObject.Live)
				{
					mb.started = true;
					Call(mb, "Start", null);
				}
			// FixedUpdate runs exactly once per frame here whenever time is not paused; Unity runs
			// it on its own fixed timestep, 0.02 s by default, so it can run zero, one or several
			// times in one frame.
			if (Time.timeScale > 0) Each("FixedUpdate");
			Each("Update");
			foreach (Coroutine c in routines.ToArray())
				if (!c.done && c.steppedFrame != Time.frameCount && Ready(c)) Step(c);
			foreach (Timer t in timers.ToArray())
			{
				if (t.due > Time.now + 1e-6 || !timers.Remove(t) || t.owner.destroyed) continue;
				if (!Call(t.owner, t.name, null))
					Debug.Log("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.name + " couldn't be called.");
			}
			Each("LateUpdate");
			// OnGUI runs once per frame here; Unity calls it once for each GUI event, so at least
			// once for layout and once for repaint in every frame.
			Each("OnGUI");
			Input.EndFrame();
			if (pendingLoad != null) Load(pendingLoad);
		}

		// Frames for that much unscaled time.
		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds * 30f);
			for (int i = 0; i < n; i++) Frame();
		}

		// A fresh launch: every object gone without messages; timers, time, input, records cleared.
		// PlayerPrefs and the registered builders stay.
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
			pendingOps.Clear();
			pendingLoad = null;
			building = false;
			Errors.Clear();
			Time.ResetState();
			Input.ResetState();
			Application.ResetState();
			Screen.ResetState();
			Social.ResetState();
			// The random generator restarts from one fixed seed on every reset, so runs repeat
			// exactly; Unity seeds it differently on each launch.
			Random.InitState(12345);
			AudioListener.volume = 1;
			GUI.color = Color.white;
			GUI.depth = 0;
		}

		// Takes go and its children out of the scene: no messages, not found; Instantiate copies it.
		public static void MakePrefab(GameObject go)
		{
			go.transform.parentT?.children.Remove(go.transform);
			go.transform.parentT = null;
			go.prefab = true;
		}

		// Sets a field (any access) or a settable property by reflection, converting numbers, sequences
		// to arrays / lists, and GameObject <-> Component as the field's type needs.
		public static void Set(object target, string field, object value)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(field, Declared);
				if (f != null) { f.SetValue(target, Convert(value, f.FieldType)); return; }
				PropertyInfo p = t.GetProperty(field, Declared);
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
				IList r = to.IsArray ? Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(to);
				for (int i = 0; i < items.Count; i++)
					if (to.IsArray) r[i] = items[i]; else r.Add(items[i]);
				return r;
			}
			if (v is GameObject go && typeof(Component).IsAssignableFrom(to))
			{
				foreach (Component c in go.components) if (to.IsInstanceOfType(c)) return c;
				return null;
			}
			if (v is Component comp && to == typeof(GameObject)) return comp.gameObject;
			if (to.IsEnum) return Enum.ToObject(to, v);
			return System.Convert.ChangeType(v, to, System.Globalization.CultureInfo.InvariantCulture);
		}

		// ---------------- exceptions and messages ----------------

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
			string where = "";
			foreach (string line in (e.StackTrace ?? "").Split('\n'))
				if (line.Trim().Length > 0) { where = "\n" + line.TrimEnd(); break; }
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + where);
			Errors.Add(e);
		}

		// The script's method of that name (public or private, on its class chain), cached per type.
		static MethodInfo FindMethod(Type type, string name, bool hasArg)
		{
			if (methods.TryGetValue((type, name, hasArg), out MethodInfo found)) return found;
			MethodInfo best = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && best == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Declared))
				{
					if (m.Name != name || m.GetParameters().Length > 1 || m.IsGenericMethodDefinition) continue;
					if (best == null || (m.GetParameters().Length == 1) == hasArg) best = m;
				}
			methods[(type, name, hasArg)] = best;
			return best;
		}

		internal static bool Has(MonoBehaviour mb, string name, bool hasArg) => FindMethod(mb.GetType(), name, hasArg) != null;

		// Runs the method; its result, or null when it throws (reported).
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

		// A message: runs the method when the script has it; an IEnumerator result runs as a coroutine.
		internal static bool Call(MonoBehaviour mb, string name, object value)
		{
			if (FindMethod(mb.GetType(), name, value != null) == null) return false;
			if (Invoke(mb, name, value) is IEnumerator e) StartRoutine(mb, e, name);
			return true;
		}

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

		// Awake once the object is live; OnEnable / OnDisable when live-and-enabled changes;
		// an object that is no longer live loses its coroutines.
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

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.enabledFlag && mb.started && mb.gameObject.Live) Call(mb, message, null);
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
				default: return true;
			}
		}

		// Runs the coroutine to its next yield and notes what it waits for.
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
					case IEnumerator e:
						Coroutine nested = StartRoutine(c.owner, e, null);
						if (nested == null || nested.done) continue;
						nested.waiter = c;
						c.waitOn = nested;
						return;
					case AsyncOperation op:
						c.waitOn = op;
						return;
					// A yielded value not matched above, null included, resumes in the next frame
					// after Update; in Unity, WaitForEndOfFrame and WaitForFixedUpdate resume at
					// other points of the frame.
					default:
						return;
				}
			}
		}

		// A finished coroutine lets the one waiting for it go on at once.
		static void Finish(Coroutine c)
		{
			StopRoutine(c);
			Coroutine w = c.waiter;
			if (w != null && !w.done && w.waitOn == c) Step(w);
		}

		// ---------------- destruction ----------------

		// OnDisable / OnDestroy for the scripts, then the object (and its children) counts as null.
		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj)) return;
			if (obj is GameObject go)
			{
				Transform[] all = go.transform.Collect<Transform>(true, true);
				foreach (Transform t in all)
					foreach (Component c in t.gameObject.components.ToArray())
						if (c is MonoBehaviour mb) DestroyBehaviour(mb);
				foreach (Transform t in all)
				{
					foreach (Component c in t.gameObject.components)
					{
						c.destroyed = true;
						if (c is MonoBehaviour mb) Forget(mb);
					}
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
				go.transform.parentT?.children.Remove(go.transform);
				go.transform.parentT = null;
			}
			else if (obj is Component comp)
			{
				if (comp is Transform) return;
				if (comp is MonoBehaviour mb) DestroyBehaviour(mb);
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				if (comp is MonoBehaviour m2) Forget(m2);
			}
			else obj.destroyed = true;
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

		// Copies the hierarchy; every component field by field (the whole class chain), references into
		// the copied hierarchy (also in arrays and lists) pointing to the copies. The copy is "X(Clone)".
		internal static Object Clone(Object original, bool setPose, Vector3 pos, Quaternion rot)
		{
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				Object asset = original.CloneAsset();
				asset.name = original.name + "(Clone)";
				return asset;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> copied = new List<Component>();
			GameObject root = CopyTree(src, null, map, copied);
			// Every field on each copied script's class chain is copied, private and NonSerialized
			// ones included, whereas Unity's Instantiate copies only serialized fields and leaves
			// the others at the values their initializers give.
			foreach (Component c in copied)
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Declared))
						f.SetValue(map[c], Remap(f.GetValue(c), map));
			root.name = src.name + "(Clone)";
			root.transform.localPosition = setPose ? pos : src.transform.position;
			root.transform.localRotation = setPose ? rot : src.transform.rotation;
			Refresh(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> copied)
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
				copied.Add(c);
			}
			foreach (Transform ch in st.children) CopyTree(ch.gameObject, t, map, copied);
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
		internal static void FillSerialized(MonoBehaviour mb)
		{
			for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (f.IsInitOnly || f.IsNotSerialized || f.GetValue(mb) != null) continue;
					// Only public fields are filled here; Unity's serializer also fills private
					// fields marked SerializeField.
					if (!f.IsPublic) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(mb, "");
					else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(mb, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(mb, Activator.CreateInstance(ft));
				}
		}
	}
}
