// Not Unity API: the runtime the player drives (frames, life cycle, coroutines, scenes, cloning, placeholders).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public static class Engine {
		internal class Invocation { public MonoBehaviour mb; public string name; public float at; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<GameObject> built;
		internal static string pendingLoad, loadedScene = "";
		internal static AsyncOperation pendingOp;
		static string prefs;

		/// <summary>
		/// Every frame advances game time by exactly this step before timeScale, unlike Unity,
		/// where deltaTime is the measured length of the frame; so Run(1) plays 30 frames.
		/// </summary>
		const float frameTime = 1f / 30f;
		public static bool quitRequested { get; internal set; }
		public static bool offline { get; set; }
		public static string prefsPath {
			get => prefs ??= Environment.GetEnvironmentVariable("UNITY_PREFS") ?? "PlayerPrefs.prefs";
			set { prefs = value; PlayerPrefs.Unload(); }
		}
		public static string resourcesRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>
		/// Scenes here are C# builder actions registered by name rather than scene files, and only
		/// registered names load.
		/// </summary>
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void LoadScene(string name) { if (CheckScene(name)) DoLoad(name); }
		public static IList<GameObject> Roots() => objects.FindAll(g => g.tr.parentT == null && !g.asset && !g.destroyed);

		public static void Run(float seconds) {
			int n = (int)Math.Ceiling(seconds / frameTime - 1e-4);
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Frame() {
			Time.frameCount++;
			Time.udt = frameTime;
			Time.dt = frameTime * Time.timeScale; Time.t += Time.dt;
			Input.Advance();
			StartPending();
			Time.inFixed = true;
			try {
				while (Time.ft + Time.fixedDeltaTime <= Time.t + 1e-5f) {
					Time.ft += Time.fixedDeltaTime;
					Pass("FixedUpdate");
					Contacts();
				}
			} finally { Time.inFixed = false; }
			StartPending();
			Pass("Update");
			foreach (var inv in invokes.ToArray()) {
				if (!invokes.Contains(inv) || Time.t < inv.at) continue;
				invokes.Remove(inv);
				if (inv.mb) CallNamed(inv.mb, inv.name);
			}
			foreach (var co in routines.ToArray())
				if (!co.done && !co.endOfFrame && co.owner && co.owner.go.Live && Ready(co)) Step(co);
			Pass("LateUpdate");
			foreach (var co in routines.ToArray())
				if (!co.done && co.endOfFrame && co.owner && co.owner.go.Live) Step(co);
			routines.RemoveAll(co => co.done);
			for (int guard = 0; guard < 100; guard++) {
				var due = destroys.FindAll(d => d.Value <= Time.t);
				if (due.Count == 0) break;
				destroys.RemoveAll(d => d.Value <= Time.t);
				foreach (var d in due) DestroyNow(d.Key);
			}
			behaviours.RemoveAll(b => b.destroyed);
			if (pendingLoad != null) { string s = pendingLoad; pendingLoad = null; DoLoad(s); }
		}

		public static void Reset() {
			foreach (var g in objects.ToArray()) if (g.tr.parentT == null) DestroyNow(g);
			objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); touching.Clear(); destroys.Clear(); scenes.Clear();
			built = null; pendingLoad = null; pendingOp = null; loadedScene = ""; quitRequested = false;
			Time.Reset(); Input.Reset(); Resources.cache.Clear(); PlayerPrefs.Unload();
		}

		// Scene data: make an array/List field hold n elements, missing ones being placeholders.
		public static void SetListSize(Component c, string field, int n) {
			var f = FieldOf(c.GetType(), field);
			Type et = ElemType(f?.FieldType);
			if (et == null) { Debug.LogError("SetListSize: no list field " + field + " on " + c.GetType().Name); return; }
			IList old = (IList)f.GetValue(c);
			IList list = f.FieldType.IsArray ? Array.CreateInstance(et, n) : (IList)Activator.CreateInstance(f.FieldType);
			for (int i = 0; i < n; i++) {
				object v = old != null && i < old.Count ? old[i] : null;
				if (v == null || v is Object o && !o) v = IsRef(et) ? Blank(c.go, field + i, et) : null;
				if (list.IsFixedSize) list[i] = v; else list.Add(v);
			}
			f.SetValue(c, list);
		}

		// ---- objects and components ----
		internal static void Register(GameObject g) {
			objects.Add(g);
			if (built != null) { g.inBuild = true; built.Add(g); }
		}

		internal static Component AddComponent(GameObject g, Type type, bool fill) {
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform)) {
				Debug.LogError("AddComponent: cannot add " + type + " to " + g.name);
				return null;
			}
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && !g.comps.Exists(x => rc.m_Type0.IsInstanceOfType(x))) AddComponent(g, rc.m_Type0, fill);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = g;
			g.comps.Add(c);
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			if (fill) Fill(c);
			if (c is MonoBehaviour behaviour && !g.inBuild) Wake(behaviour);
			return c;
		}

		internal static void Wake(MonoBehaviour mb) {
			if (mb.destroyed || !mb.go.Live || mb.go.inBuild) return;
			if (!mb.awoken) { mb.awoken = true; CallNamed(mb, "Awake"); }
			if (mb.en && !mb.onEnabled && !mb.destroyed && mb.go.Live) { mb.onEnabled = true; CallNamed(mb, "OnEnable"); }
		}

		internal static void Activated(GameObject g) {
			if (g.inBuild) return;
			foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour mb && g.Live) Wake(mb);
			foreach (var ch in g.tr.children.ToArray()) if (ch.go.selfActive && ch.go.Live) Activated(ch.go);
		}

		internal static void Deactivated(GameObject g) {
			foreach (var c in g.comps.ToArray())
				if (c is MonoBehaviour mb) {
					StopRoutines(mb, co => true);
					if (mb.onEnabled) { mb.onEnabled = false; CallNamed(mb, "OnDisable"); }
				}
			foreach (var ch in g.tr.children.ToArray()) if (ch.go.selfActive) Deactivated(ch.go);
		}

		internal static void EnabledChanged(MonoBehaviour mb) {
			if (mb.go == null || !mb.go.Live || mb.go.inBuild || mb.destroyed) return;
			if (mb.en) Wake(mb);
			else if (mb.onEnabled) { mb.onEnabled = false; CallNamed(mb, "OnDisable"); }
		}

		internal static void ScheduleDestroy(Object o, float t) {
			if (o) destroys.Add(new KeyValuePair<Object, float>(o, Time.t + Math.Max(0f, t)));
		}

		internal static void DestroyNow(Object o) {
			if (!o) return;
			if (o is GameObject g) {
				if (g.Live) Deactivated(g);
				Kill(g);
				g.tr.parentT?.children.Remove(g.tr);
				g.tr.parentT = null;
			} else if (o is Transform) {
				Debug.LogError("Destroying the transform component is not allowed.");
			} else if (o is Component c) {
				if (c is MonoBehaviour mb) {
					StopRoutines(mb, co => true);
					if (mb.onEnabled) { mb.onEnabled = false; CallNamed(mb, "OnDisable"); }
					if (mb.awoken) CallNamed(mb, "OnDestroy");
					invokes.RemoveAll(i => i.mb == mb);
				}
				c.go.comps.Remove(c);
				c.destroyed = true;
			} else o.destroyed = true;
		}

		static void Kill(GameObject g) {
			foreach (var c in g.comps.ToArray())
				if (c is MonoBehaviour mb) {
					StopRoutines(mb, co => true);
					invokes.RemoveAll(i => i.mb == mb);
					if (mb.awoken) CallNamed(mb, "OnDestroy");
				}
			foreach (var c in g.comps) c.destroyed = true;
			g.destroyed = true;
			objects.Remove(g);
			foreach (var ch in g.tr.children.ToArray()) Kill(ch.go);
		}

		// ---- scenes ----
		internal static bool CheckScene(string name) {
			if (name != null && scenes.ContainsKey(name)) return true;
			Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.\nTo add a level to the build settings use the menu File->Build Settings...");
			return false;
		}

		static void DoLoad(string name) {
			foreach (var g in Roots()) if (!g.keep) DestroyNow(g);
			var op = pendingOp; pendingOp = null;
			var list = built = new List<GameObject>();
			loadedScene = name;
			try { scenes[name](); } catch (Exception e) { Debug.LogException(e); } finally { built = null; }
			foreach (var g in list) g.inBuild = false;
			foreach (var g in list)
				foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour mb) Wake(mb);
			// Loading is synchronous here: the operation is finished as soon as the builder has
			// run, where Unity loads in the background over several frames.
			if (op != null) op.isDone = true;
		}

		// ---- messages ----
		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static bool IsEngineBase(Type t) => t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object);

		// A method of the script's own classes by name taking argc parameters (arg must fit the one parameter).
		internal static MethodInfo FindMethod(Type type, string name, int argc, object arg) {
			if (!methodCache.TryGetValue((type, name, argc), out var found)) {
				for (Type t = type; t != null && !IsEngineBase(t) && found == null; t = t.BaseType)
					found = t.GetMethods(All).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition);
				methodCache[(type, name, argc)] = found;
			}
			if (found != null && argc == 1 && arg != null && !found.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) return null;
			return found;
		}

		internal static object Call(Object target, MethodInfo m, object[] args) {
			try {
				object r = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
				if (r is IEnumerator e && target is MonoBehaviour mb && m.Name == "Start") return StartRoutine(mb, e, null);
				return r;
			} catch (Exception e) { Debug.LogException(e); return null; }
		}

		internal static void CallNamed(MonoBehaviour mb, string name) {
			var m = FindMethod(mb.GetType(), name, 0, null);
			if (m != null) Call(mb, m, null);
		}

		internal static void Send(GameObject g, string name, object arg, bool hasArg, SendMessageOptions opt) {
			if (!g.Live) return;
			bool any = false;
			foreach (var c in g.comps.ToArray()) {
				if (c.destroyed) continue;
				MethodInfo m = hasArg ? FindMethod(c.GetType(), name, 1, arg) : null;
				object[] args = m != null ? new[] { arg } : null;
				m ??= FindMethod(c.GetType(), name, 0, null);
				if (m == null) continue;
				any = true;
				Call(c, m, args);
			}
			if (!any && opt == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static void Pass(string msg) {
			foreach (var mb in behaviours.ToArray())
				if (mb.started && mb.onEnabled && !mb.destroyed && mb.go.Live) {
					var m = FindMethod(mb.GetType(), msg, 0, null);
					if (m != null) Call(mb, m, null);
				}
		}

		static void StartPending() {
			for (int i = 0; i < behaviours.Count; i++) {
				var mb = behaviours[i];
				if (!mb.started && mb.onEnabled && !mb.destroyed && mb.go.Live) { mb.started = true; CallNamed(mb, "Start"); }
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float delay) {
			if (FindMethod(mb.GetType(), name, 0, null) == null) {
				Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			invokes.Add(new Invocation { mb = mb, name = name, at = Time.t + delay });
		}

		// ---- trigger contacts ----
		// A collider is a unit box scaled by its object; when a CharacterController's box starts to overlap
		// another collider's, both objects get OnTriggerEnter with the other collider.
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static void Contacts() {
			var all = new List<Collider>();
			foreach (var g in objects) if (g.Live) foreach (var c in g.comps) if (c is Collider col) all.Add(col);
			foreach (var a in all) {
				// Only a CharacterController against another kind of collider is tested, and there
				// is no isTrigger flag, so every overlap counts; Unity sends OnTriggerEnter only
				// when one of the colliders is a trigger.
				if (!(a is CharacterController)) continue;
				foreach (var b in all) {
					if (b is CharacterController) continue;
					Vector3 d = a.transform.position - b.transform.position, s = a.transform.lossyScale + b.transform.lossyScale;
					bool hit = Math.Abs(d.x) * 2 < s.x && Math.Abs(d.y) * 2 < s.y && Math.Abs(d.z) * 2 < s.z;
					// Only the start of an overlap is reported; no OnTriggerStay or OnTriggerExit
					// is sent, unlike Unity, and a pair that separates can enter again.
					if (!hit) { touching.Remove((a, b)); continue; }
					if (!touching.Add((a, b))) continue;
					Send(a.go, "OnTriggerEnter", b, true, SendMessageOptions.DontRequireReceiver);
					Send(b.go, "OnTriggerEnter", a, true, SendMessageOptions.DontRequireReceiver);
				}
			}
			touching.RemoveWhere(p => !p.Item1 || !p.Item2);
		}

		// ---- coroutines ----
		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e, string method) {
			if (e == null) return null;
			if (!mb.go.Live) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = mb, routine = e, method = method };
			routines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopRoutines(MonoBehaviour mb, Predicate<Coroutine> which) {
			foreach (var co in routines) if (co.owner == mb && which(co)) co.done = true;
		}

		static void Step(Coroutine co) {
			while (true) {
				bool more;
				try { more = co.routine.MoveNext(); } catch (Exception e) { Debug.LogException(e); more = false; }
				if (!more || co.done) { co.done = true; return; }
				object y = co.routine.Current;
				if (y is IEnumerator sub) {
					var child = new Coroutine { owner = co.owner, routine = sub };
					routines.Add(child);
					Step(child);
					y = child;
				}
				if (y is Coroutine c && c.done) continue;
				co.wait = y; co.waitFrame = Time.frameCount; co.endOfFrame = y is WaitForEndOfFrame;
				if (y is WaitForSeconds w) co.waitUntil = Time.t + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine co) {
			switch (co.wait) {
				case Coroutine c: return c.done;
				case AsyncOperation a: return a.isDone;
				case CustomYieldInstruction cy: return !cy.keepWaiting;
				case WaitForSeconds _: return Time.t >= co.waitUntil;
				default: return Time.frameCount > co.waitFrame;
			}
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot) {
			if (!original) { Debug.LogError("The Object you want to instantiate is null."); return null; }
			// Only GameObjects are cloned here; Unity's Instantiate also takes a component,
			// copying its object and returning the copied component.
			var src = (GameObject)original;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			var root = CloneTree(src, null, map, pairs);
			root.objName = src.name + "(Clone)";
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			if (pos.HasValue) root.tr.position = pos.Value;
			if (rot.HasValue) root.tr.rotation = rot.Value;
			if (root.Live) Activated(root);
			return root;
		}

		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs) {
			var g = new GameObject(s.name) { tag = s.tag, layer = s.layer, selfActive = s.selfActive, blank = s.blank };
			map[s] = g; map[s.tr] = g.tr;
			g.tr.CopyLocal(s.tr);
			if (parent != null) { g.tr.parentT = parent; parent.children.Add(g.tr); }
			foreach (var c in s.comps) {
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g; g.comps.Add(n);
				if (n is MonoBehaviour mb) behaviours.Add(mb);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (var ch in s.tr.children) CloneTree(ch.go, g.tr, map, pairs);
			return g;
		}

		/// <summary>
		/// Copies every instance field, private and unserialized ones included, where Unity's
		/// Instantiate copies only serialized fields and leaves the rest at the new object's
		/// initial values; references into the cloned tree, delegate targets too, go through map to
		/// their copies.
		/// </summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map) {
			if (from is Behaviour b) ((Behaviour)to).en = b.en;
			for (Type t = from.GetType(); t != null && !IsEngineBase(t) && t != typeof(Transform); t = t.BaseType)
				foreach (var f in t.GetFields(All))
					if (!f.IsLiteral && !f.IsStatic) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map) {
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var r) ? r : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string || v is Type) return v;
			if (map.TryGetValue(v, out var done)) return done;
			if (v is Delegate d) {
				Delegate res = null;
				foreach (var one in d.GetInvocationList())
					res = Delegate.Combine(res, one.Target is Object ot && map.TryGetValue(ot, out var nt)
						? Delegate.CreateDelegate(d.GetType(), nt, one.Method) : one);
				return res;
			}
			if (v is Array a) {
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>))) {
				var nl = Activator.CreateInstance(t);
				map[v] = nl;
				if (v is IList l) foreach (var e in l) ((IList)nl).Add(CopyValue(e, map));
				else foreach (DictionaryEntry e in (IDictionary)v) ((IDictionary)nl)[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
				return nl;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly) return CopyObject(v, map);
			return v;
		}

		static object CopyObject(object v, Dictionary<object, object> map) {
			object n = RuntimeHelpers.GetUninitializedObject(v.GetType());
			map[v] = n;
			for (Type t = v.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(All))
					if (!f.IsLiteral && !f.IsStatic) f.SetValue(n, CopyValue(f.GetValue(v), map));
			return n;
		}

		// ---- blank placeholders ----
		static readonly List<Type> filling = new List<Type>();

		static bool IsRef(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
		static Type ElemType(Type t) => t == null ? null : t.IsArray ? t.GetElementType()
			: t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		static FieldInfo FieldOf(Type type, string name) {
			for (Type t = type; t != null; t = t.BaseType) { var f = t.GetField(name, All); if (f != null) return f; }
			return null;
		}
		/// <summary>
		/// Only public fields count here, where Unity also serializes private fields marked
		/// SerializeField.
		/// </summary>
		static bool Serialized(FieldInfo f) => !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
			&& f.IsPublic && !f.IsDefined(typeof(HideInInspector), true)
			&& !typeof(Delegate).IsAssignableFrom(f.FieldType);

		/// <summary>
		/// Unlike Unity, where an unassigned reference stays null, each empty public reference
		/// field, and each empty slot of such a list or array, gets a blank child object of the
		/// owner carrying the wanted component; abstract types, the script's own type or its bases,
		/// a type already being filled three times, or a nesting 24 deep get none.
		/// </summary>
		static void Fill(Component c) {
			filling.Add(c.GetType());
			try { FillFields(c, c.GetType(), c.go); } finally { filling.RemoveAt(filling.Count - 1); }
		}

		static void FillFields(object obj, Type script, GameObject owner) {
			for (Type t = obj.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
				foreach (var f in t.GetFields(All)) {
					if (!Serialized(f)) continue;
					Type ft = f.FieldType;
					object v = f.GetValue(obj);
					if (IsRef(ft)) {
						if (v is Object o && o || !Creatable(ft, script)) continue;
						f.SetValue(obj, Blank(owner, f.Name, ft));
					} else if (ft == typeof(string)) {
						if (v == null) f.SetValue(obj, "");
					} else if (ElemType(ft) is Type et) {
						if (v == null) { f.SetValue(obj, ft.IsArray ? Array.CreateInstance(et, 0) : Activator.CreateInstance(ft)); continue; }
						if (!IsRef(et) || !Creatable(et, script)) continue;
						var l = (IList)v;
						for (int i = 0; i < l.Count; i++) if (!(l[i] is Object e && e)) l[i] = Blank(owner, f.Name + i, et);
					} else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !ft.IsAbstract
						&& ft.Assembly != typeof(object).Assembly && filling.Count(x => x == ft) < 3) {
						if (v == null) f.SetValue(obj, v = Activator.CreateInstance(ft, true));
						filling.Add(ft);
						try { FillFields(v, script, owner); } finally { filling.RemoveAt(filling.Count - 1); }
					}
				}
		}

		static bool Creatable(Type ft, Type script) =>
			ft == typeof(GameObject) || ft == typeof(Transform) ||
			!ft.IsAbstract && !ft.IsAssignableFrom(script) && filling.Count(x => x == ft) < 3 && filling.Count < 24;

		static object Blank(GameObject owner, string name, Type t) {
			var g = new GameObject(name) { blank = true, layer = owner.layer };
			g.tr.parentT = owner.tr; owner.tr.children.Add(g.tr);
			if (t == typeof(GameObject)) return g;
			if (t == typeof(Transform)) return g.tr;
			return AddComponent(g, t, true);
		}

		// ---- types by name (prefab files) ----
		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		static bool triedGame;
		internal static Type FindType(string name) {
			if (typeCache.TryGetValue(name, out var t)) return t;
			for (int pass = 0; pass < 2 && t == null; pass++) {
				if (pass == 1) { if (triedGame) break; triedGame = true; try { Assembly.Load("Game"); } catch (Exception) { } }
				foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) {
					Type[] ts;
					try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
					t = ts.FirstOrDefault(x => (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x));
					if (t != null) break;
				}
			}
			if (t != null) typeCache[name] = t;
			return t;
		}

		internal static GameObject NewAsset(string name) => new GameObject(name) { asset = true, blank = true };
		internal static Component AddToAsset(GameObject g, Type t) => AddComponent(g, t, true);
		internal static GameObject BlankChild(GameObject parent, string name) => (GameObject)Blank(parent, name, typeof(GameObject));
	}
}
