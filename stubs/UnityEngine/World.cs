// Stand-in for Unity's engine (UnityEngine is not on this machine): the one static world that plays the engine's
// part: object lifetimes, message methods by name, scenes, the fixed 0.02 s frame step, coroutines and Invoke.
// The host and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class World
	{
		public const float FrameTime = 0.02f;
		static List<GameObject> objects = new List<GameObject>();
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static List<Routine> routines = new List<Routine>();
		static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static Dictionary<ValueTuple<Type, string>, MethodInfo> methodCache = new Dictionary<ValueTuple<Type, string>, MethodInfo>();
		static int building;
		static List<Component> deferred = new List<Component>();
		static int pendingLevel = -1;
		static AsyncOperation pendingAsync;
		internal static float fixedAccumulator;

		public static int Frame { get; private set; }
		public static bool QuitRequested { get; internal set; }
		// Every exception a script threw (Unity logs them and goes on); tests look at it.
		public static List<Exception> Errors = new List<Exception>();
		// Raised at the end of every frame; the host prints popup and slam texts from it.
		public static event Action FrameEnded;

		public static IEnumerable<GameObject> AllObjects { get { return objects.Where(g => !g.destroyed).ToList(); } }
		public static IEnumerable<GameObject> RootObjects { get { return AllObjects.Where(g => g.transform.parent == null); } }
		public static int SceneCount { get { return scenes.Count; } }
		public static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		// A fresh world: no objects, no scenes, time at zero, PlayerPrefs read from the given folder.
		public static void Reset(string persistentDataPath)
		{
			// The old world's objects get OnDisable/OnDestroy, where scripts let go of static events.
			building = 0;
			foreach(GameObject root in RootObjects.ToList()) DestroyNow(root);
			foreach(GameObject go in objects) go.destroyed = true;
			objects.Clear();
			scenes.Clear();
			routines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			deferred.Clear();
			building = 0;
			pendingLevel = -1;
			pendingAsync = null;
			fixedAccumulator = 0;
			Frame = 0;
			QuitRequested = false;
			Errors.Clear();
			FrameEnded = null;
			Time.ResetClock();
			Input.ResetState();
			GUI.ResetState();
			Physics.ResetState();
			Resources.ResetState();
			Application.ResetState(persistentDataPath);
			PlayerPrefs.Load();
		}

		// Quitting ends the world as in Unity: OnApplicationQuit to every script, then every object is disabled
		// (OnDisable) and destroyed (OnDestroy), so what the scripts save there is written.
		public static void Quit()
		{
			if(QuitRequested) return;
			QuitRequested = true;
			foreach(GameObject go in AllObjects) Send(go, "OnApplicationQuit", null);
			foreach(GameObject root in RootObjects.ToList()) SetActive(root, false);
			foreach(GameObject root in RootObjects.ToList()) DestroyNow(root);
		}

		public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		// Loads a scene at once, as a load requested now would at the end of the frame.
		public static void LoadScene(int index)
		{
			// Loads at once, unlike a load requested through Application.LoadLevel, which waits
			// for the end of the frame.
			pendingLevel = index;
			DoPendingLoad();
		}
		public static void LoadScene(string name)
		{
			int i = SceneIndex(name);
			if(i < 0) throw new ArgumentException("No scene named " + name);
			LoadScene(i);
		}

		internal static void RequestLoad(int index, AsyncOperation op)
		{
			if(index < 0 || index >= scenes.Count)
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLevel = index;
			pendingAsync = op;
		}

		static void DoPendingLoad()
		{
			int index = pendingLevel;
			pendingLevel = -1;
			AsyncOperation op = pendingAsync;
			pendingAsync = null;
			foreach(GameObject root in RootObjects.ToList())
				if(!root.keepOnLoad) DestroyNow(root);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			Console.WriteLine("[scene] loaded " + index + " " + scenes[index].Key);
			Build(scenes[index].Value);
			if(op != null) { op.progress = 1f; op.isDone = true; }
			foreach(GameObject go in AllObjects)
				if(go.activeInHierarchy) Send(go, "OnLevelWasLoaded", index);
			// What the new scene's Awake destroyed is gone before the next frame's scripts run.
			DestroyDue();
		}

		// Runs a builder with Awake and OnEnable held back until every object's fields are set.
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally
			{
				building--;
				if(building == 0) FlushDeferred();
			}
		}

		static void FlushDeferred()
		{
			List<Component> list = deferred.ToList();
			deferred.Clear();
			foreach(Component c in list)
				if(!c.destroyed && c.owner.activeInHierarchy && !c.awoken) Awaken(c);
			foreach(Component c in list)
			{
				Behaviour b = c as Behaviour;
				if(b != null && !c.destroyed && c.awoken && b.enabledFlag && c.owner.activeInHierarchy) Call(c, "OnEnable");
			}
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static Component AttachComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			return c;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if(type == typeof(Transform)) return go.transform;
			Component c = AttachComponent(go, type);
			if(c is MonoBehaviour) SerializedDefaults(c);
			if(building > 0) { deferred.Add(c); return c; }
			if(go.activeInHierarchy)
			{
				Awaken(c);
				Behaviour b = c as Behaviour;
				if(b != null && b.enabledFlag && !c.destroyed) Call(c, "OnEnable");
			}
			return c;
		}

		static void Awaken(Component c)
		{
			c.awoken = true;
			c.EngineAwake();
			Call(c, "Awake");
		}

		// What Unity's serializer gives a new script: empty strings, arrays and lists, new [Serializable] objects.
		static void SerializedDefaults(object target)
		{
			foreach(FieldInfo f in SerializedFields(target.GetType()))
			{
				if(f.GetValue(target) != null) continue;
				object v = DefaultFor(f.FieldType, 0);
				if(v != null) f.SetValue(target, v);
			}
		}

		static object DefaultFor(Type t, int depth)
		{
			if(t == typeof(string)) return "";
			if(t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			// Nested [Serializable] objects are created only four levels deep, whereas Unity's
			// serializer goes ten levels.
			if(depth < 4 && IsSerializableClass(t))
			{
				object o = Activator.CreateInstance(t, true);
				foreach(FieldInfo f in SerializedFields(t))
					if(f.GetValue(o) == null) f.SetValue(o, DefaultFor(f.FieldType, depth + 1));
				return o;
			}
			return null;
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
				&& t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				&& !typeof(Delegate).IsAssignableFrom(t);
		}

		static IEnumerable<FieldInfo> SerializedFields(Type t)
		{
			for(; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && !f.IsLiteral)
						yield return f;
		}

		// ---- activation ----
		internal static void SetActive(GameObject go, bool value)
		{
			if(go.activeSelfFlag == value) return;
			ChangeActivation(go, () => go.activeSelfFlag = value);
		}

		// Applies a change, then sends Awake/OnEnable/OnDisable to what it turned on or off.
		internal static void ChangeActivation(GameObject go, Action change)
		{
			// Only the object and what is under it can turn on or off, whether it is set active or moved.
			List<Transform> affected = go.transform.SelfAndDescendants().ToList();
			Dictionary<GameObject, bool> before = affected.ToDictionary(t => t.gameObject, t => t.gameObject.activeInHierarchy);
			change();
			foreach(Transform t in affected)
			{
				GameObject g = t.gameObject;
				bool was;
				before.TryGetValue(g, out was);
				bool now = g.activeInHierarchy;
				if(was == now) continue;
				if(now) Activated(g);
				else
				{
					foreach(Component c in g.components.ToList())
					{
						Behaviour b = c as Behaviour;
						if(b != null && b.enabledFlag && c.awoken) Call(c, "OnDisable");
					}
					// Unity stops an object's coroutines when it is deactivated.
					foreach(Routine r in routines) if(r.owner.owner == g) r.done = true;
				}
			}
		}

		static void Activated(GameObject g)
		{
			if(building > 0)
			{
				foreach(Component c in g.components) if(!c.awoken && !deferred.Contains(c)) deferred.Add(c);
				return;
			}
			foreach(Component c in g.components.ToList())
			{
				if(c.destroyed) continue;
				if(!c.awoken) Awaken(c);
				Behaviour b = c as Behaviour;
				if(b != null && b.enabledFlag && !c.destroyed && g.activeInHierarchy) Call(c, "OnEnable");
			}
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if(b.enabledFlag == value) return;
			b.enabledFlag = value;
			if(b.owner == null || !b.owner.activeInHierarchy || building > 0) return;
			if(value)
			{
				if(!b.awoken) Awaken(b);
				Call(b, "OnEnable");
			}
			else if(b.awoken) Call(b, "OnDisable");
		}

		// ---- destruction ----
		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if(obj.pendingDestroy && delay <= 0) return;
			if(delay <= 0) obj.pendingDestroy = true;
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		public static void DestroyNow(Object obj)
		{
			if(obj == null) return;
			GameObject go = obj as GameObject;
			if(go != null)
			{
				foreach(Transform t in go.transform.SelfAndDescendants().Reverse().ToList())
				{
					GameObject g = t.gameObject;
					bool wasActive = g.activeInHierarchy;
					foreach(Component c in g.components.ToList()) DestroyComponent(c, wasActive);
					g.destroyed = true;
				}
				if(go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
				objects.RemoveAll(o => o.destroyed);
				return;
			}
			Component comp = obj as Component;
			if(comp != null)
			{
				// Destroying a Transform destroys its whole GameObject, whereas Unity refuses to
				// destroy a Transform and logs an error.
				if(comp is Transform) { DestroyNow(comp.owner); return; }
				DestroyComponent(comp, comp.owner.activeInHierarchy);
				comp.owner.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool wasActive)
		{
			if(c.destroyed) return;
			Behaviour b = c as Behaviour;
			if(b != null && wasActive && b.enabledFlag && c.awoken) Call(c, "OnDisable");
			if(c.awoken) Call(c, "OnDestroy");
			c.destroyed = true;
			foreach(Routine r in routines) if(r.owner == c) r.done = true;
			invokes.RemoveAll(i => i.owner == c);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if(original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject ?? (original is Component ? ((Component)original).owner : null);
			if(srcRoot == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				foreach(FieldInfo f in AllFields(original.GetType(), typeof(Object))) f.SetValue(copy, f.GetValue(original));
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject result = null;
			Build(() =>
			{
				foreach(Transform t in srcRoot.transform.SelfAndDescendants())
				{
					GameObject g = t.gameObject;
					GameObject c = new GameObject(g.name);
					c.tag = g.tag;
					c.layer = g.layer;
					c.activeSelfFlag = g.activeSelfFlag;
					map[g] = c;
					map[t] = c.transform;
					foreach(Component comp in g.components)
						if(!(comp is Transform) && !comp.destroyed) map[comp] = AttachComponent(c, comp.GetType());
				}
				result = (GameObject)map[srcRoot];
				result.name = srcRoot.name + "(Clone)";
				foreach(Transform t in srcRoot.transform.SelfAndDescendants())
				{
					Transform ct = (Transform)map[t];
					ct.localPosition = t.localPosition;
					ct.localRotation = t.localRotation;
					ct.localScale = t.localScale;
					if(t != srcRoot.transform)
					{
						ct.parentTransform = (Transform)map[t.parentTransform];
						ct.parentTransform.children.Add(ct);
					}
					foreach(Component comp in t.gameObject.components)
					{
						if(comp is Transform || comp.destroyed) continue;
						Component cc = (Component)map[comp];
						IEnumerable<FieldInfo> fields = comp is MonoBehaviour ? SerializedFields(comp.GetType()) : AllFields(comp.GetType(), typeof(Component));
						foreach(FieldInfo f in fields) f.SetValue(cc, CopyValue(f.GetValue(comp), map, 0));
						Behaviour b = comp as Behaviour;
						if(b != null) ((Behaviour)cc).enabledFlag = b.enabledFlag;
						ICloneState cs = cc as ICloneState;
						if(cs != null) cs.CopyState(comp);
						deferred.Add(cc);
					}
				}
				if(position.HasValue) result.transform.position = position.Value;
				if(rotation.HasValue) result.transform.rotation = rotation.Value;
			});
			return original is GameObject ? (Object)result : map[original];
		}

		static IEnumerable<FieldInfo> AllFields(Type t, Type stop)
		{
			for(; t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if(!f.IsInitOnly) yield return f;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if(v == null) return null;
			Object o = v as Object;
			if(o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type t = v.GetType();
			if(t.IsArray)
			{
				Array a = (Array)v;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for(int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return copy;
			}
			if(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach(object e in (IList)v) list.Add(CopyValue(e, map, depth));
				return list;
			}
			if(depth < 4 && IsSerializableClass(t))
			{
				object copy = Activator.CreateInstance(t, true);
				foreach(FieldInfo f in SerializedFields(t)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
				return copy;
			}
			return v;
		}

		// ---- messages ----
		static MethodInfo FindMethod(Type type, string name)
		{
			ValueTuple<Type, string> key = ValueTuple.Create(type, name);
			MethodInfo m;
			if(methodCache.TryGetValue(key, out m)) return m;
			for(Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			methodCache[key] = m;
			return m;
		}


		// Calls a message method by name; a method that returns IEnumerator runs as a coroutine.
		internal static object Invoke(Component c, string name, object arg, bool returnEnumerator)
		{
			if(!(c is MonoBehaviour) || c.destroyed) return null;
			MethodInfo m = FindMethod(c.GetType(), name);
			if(m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { Coerce(arg, ps[0].ParameterType) };
			object result = null;
			try { result = m.Invoke(c, args); }
			catch(TargetInvocationException e) { Report(e.InnerException ?? e); return null; }
			catch(ArgumentException e) { Report(e); return null; }
			if(!returnEnumerator && result is IEnumerator) { StartCoroutine((MonoBehaviour)c, (IEnumerator)result); return null; }
			return result;
		}

		static object Coerce(object arg, Type t)
		{
			if(arg == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if(t.IsInstanceOfType(arg)) return arg;
			try { return Convert.ChangeType(arg, t); } catch { return arg; }
		}

		public static void Report(Exception e)
		{
			Errors.Add(e);
			Console.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void Call(Component c, string name) { Invoke(c, name, null, false); }

		// SendMessage: every script on the object with that method (disabled ones too); false if none.
		internal static bool Send(GameObject go, string name, object arg)
		{
			if(go == null || !go.activeInHierarchy) return false;
			bool any = false;
			foreach(Component c in go.components.ToList())
			{
				if(c.destroyed || !(c is MonoBehaviour) || FindMethod(c.GetType(), name) == null) continue;
				any = true;
				Invoke(c, name, arg, false);
			}
			return any;
		}

		public static Type FindType(string name)
		{
			foreach(Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				// A script's class by its name, or an engine class by its short name ("AudioSource").
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if(t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		// ---- coroutines and Invoke ----
		internal class Routine : Coroutine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object waitFor;
			public float resumeAt;
			public bool done;
		}

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at, repeat;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
		{
			if(e == null) return null;
			Routine r = new Routine { owner = owner };
			r.stack.Push(e);
			routines.Add(r);
			Advance(r);
			return r;
		}

		// Runs a coroutine on to its next yield.
		static void Advance(Routine r)
		{
			r.waitFor = null;
			while(!r.done)
			{
				if(r.owner.destroyed) { r.done = true; return; }
				IEnumerator e = r.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch(Exception ex) { Report(ex); r.done = true; return; }
				if(!more)
				{
					r.stack.Pop();
					if(r.stack.Count == 0) { r.done = true; return; }
					continue;
				}
				object y = e.Current;
				IEnumerator nested = y as IEnumerator;
				if(nested != null) { r.stack.Push(nested); continue; }
				WaitForSeconds w = y as WaitForSeconds;
				if(w != null) r.resumeAt = Time.time + w.seconds;
				r.waitFor = y;
				return;
			}
		}

		static bool Ready(Routine r, bool fixedPhase)
		{
			object w = r.waitFor;
			if(w is WaitForFixedUpdate) return fixedPhase;
			if(fixedPhase) return false;
			if(w is WaitForSeconds) return Time.time >= r.resumeAt - 1e-5f;
			if(w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if(w is WWW) return ((WWW)w).isDone;
			if(w is Routine) return ((Routine)w).done;
			return true;
		}

		static void RunRoutines(bool fixedPhase)
		{
			foreach(Routine r in routines.ToList())
			{
				if(r.done) continue;
				if(Ready(r, fixedPhase)) Advance(r);
			}
			routines.RemoveAll(r => r.done);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + delay, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach(Invocation i in invokes.ToList())
			{
				if(!invokes.Contains(i) || Time.time < i.at - 1e-5f) continue;
				if(i.owner.destroyed) { invokes.Remove(i); continue; }
				if(i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
				Call(i.owner, i.method);
			}
		}

		// ---- the frame ----
		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach(GameObject go in objects.ToList())
				if(!go.destroyed && go.activeInHierarchy)
					foreach(Component c in go.components)
					{
						MonoBehaviour m = c as MonoBehaviour;
						if(m != null && m.enabledFlag && !m.destroyed && m.awoken) list.Add(m);
					}
			return list;
		}

		static void CallAll(string name)
		{
			foreach(MonoBehaviour m in Live())
				if(!m.destroyed && m.enabledFlag && m.owner.activeInHierarchy && FindMethod(m.GetType(), name) != null) Call(m, name);
		}

		public static void Step()
		{
			Frame++;
			Time.BeginFrame();
			Input.BeginFrame();
			// Start comes before a script's first FixedUpdate as well as its first Update.
			StartPending();
			// FixedUpdate and physics on scaled time.
			fixedAccumulator += Time.deltaTime;
			// Unlike Unity's variable frames, each Step adds exactly 0.02 s times timeScale. At
			// timeScale 1 that is one FixedUpdate per frame. At 0.5 the accumulator gets 0.01,
			// then 0.02, so FixedUpdate runs every second frame.
			while(fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.timeScale > 0)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixed = true;
				CallAll("FixedUpdate");
				Physics.Simulate();
				RunRoutines(true);
				Time.inFixed = false;
			}
			StartPending();
			CallAll("Update");
			RunInvokes();
			RunRoutines(false);
			Animation.StepAll(Time.deltaTime);
			AudioSource.StepAll(Time.deltaTime);
			CallAll("LateUpdate");
			GUI.BeginFrame();
			CallAll("OnGUI");
			GUI.EndFrame();
			Input.EndFrame();
			EndOfFrame();
			if(FrameEnded != null) FrameEnded();
		}

		static void StartPending()
		{
			foreach(MonoBehaviour m in Live())
				if(!m.started && !m.destroyed && m.enabledFlag && m.owner.activeInHierarchy) { m.started = true; Call(m, "Start"); }
		}

		public static void Step(int frames) { for(int i = 0; i < frames && !QuitRequested; i++) Step(); }
		public static void Wait(float seconds) { Step((int)Math.Ceiling(seconds / FrameTime - 1e-4)); }

		static void EndOfFrame()
		{
			DestroyDue();
			// An async load's progress is simulated rather than tied to real loading. Each frame
			// end adds 0.3 while progress is under 0.9, so the values are 0.3, 0.6 and about 0.9,
			// and the scene loads at the fourth frame end after the request.
			if(pendingAsync != null && pendingLevel >= 0 && pendingAsync.progress < 0.9f)
			{
				pendingAsync.progress += 0.3f;
				return;
			}
			if(pendingLevel >= 0) DoPendingLoad();
		}

		static void DestroyDue()
		{
			foreach(KeyValuePair<Object, float> d in destroyQueue.ToList())
			{
				if(d.Value > Time.time + 1e-5f) continue;
				destroyQueue.Remove(d);
				if(d.Key) DestroyNow(d.Key);
			}
		}

		// The host's input: held keys, a key down for one frame, the mouse and GUI buttons.
		public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }
		public static void TapKey(KeyCode key) { Input.TapKey(key); }
		public static void SetMouse(Vector3 screenPosition, bool buttonDown) { Input.SetMouse(screenPosition, buttonDown); }
		public static void PressGui(string text) { GUI.Press(text); }
		public static void MouseClick(GameObject go)
		{
			// Sends all three messages at once and only to the given object, with no collider or
			// mouse-position test as Unity's mouse events use.
			Send(go, "OnMouseDown", null);
			Send(go, "OnMouseUp", null);
			Send(go, "OnMouseUpAsButton", null);
		}
	}

	// Engine components whose state is more than plain fields copy it themselves when cloned.
	internal interface ICloneState { void CopyState(Component source); }

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}
