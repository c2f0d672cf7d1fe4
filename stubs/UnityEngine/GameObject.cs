// Stand-in for UnityEngine.GameObject: a named, taggable, activatable holder of components in a hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly Transform tr;
		internal readonly List<Component> comps = new List<Component>();
		internal bool selfActive = true;
		internal bool blank;	// a placeholder or prefab-file object: GetComponent<T>() adds what it lacks
		internal bool asset;	// root of a prefab asset (not in any scene)
		internal bool keep;		// DontDestroyOnLoad
		internal bool inBuild;	// created while a scene is being built (woken after the build)

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			objName = name;
			tr = new Transform(); tr.go = this; comps.Add(tr);
			Engine.Register(this);
		}
		public GameObject(string name, params Type[] components) : this(name) {
			foreach (var t in components) AddComponent(t);
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool CompareTag(string tag) => this.tag == tag;

		public bool activeSelf => selfActive;
		// Active along the parent chain (prefab assets included).
		internal bool ChainActive => selfActive && (tr.parentT == null || tr.parentT.go.ChainActive);
		internal bool IsAsset => tr.parentT == null ? asset : tr.parentT.go.IsAsset;
		internal bool Live => !destroyed && ChainActive && !IsAsset;
		public bool activeInHierarchy => Live;

		public void SetActive(bool value) {
			if (value == selfActive) return;
			bool was = Live;
			selfActive = value;
			if (was && !Live) Engine.Deactivated(this);
			else if (!was && Live) Engine.Activated(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) => Engine.AddComponent(this, type, true);

		public Component GetComponent(Type type) {
			foreach (var c in comps) if (type.IsInstanceOfType(c)) return c;
			if (blank && !type.IsAbstract && typeof(Component).IsAssignableFrom(type)) return AddComponent(type);
			return null;
		}
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(string type) {
			foreach (var c in comps) if (c.GetType().Name == type) return c;
			Type t = blank ? Engine.FindType(type) : null;
			return t != null ? GetComponent(t) : null;
		}
		public T[] GetComponents<T>() where T : Component {
			var r = new List<T>();
			foreach (var c in comps) if (c is T t) r.Add(t);
			return r.ToArray();
		}
		public T GetComponentInChildren<T>() where T : Component {
			var a = GetComponentsInChildren<T>(false);
			return a.Length > 0 ? a[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component {
			var r = new List<T>();
			Collect(this, includeInactive, r);
			return r.ToArray();
		}
		static void Collect<T>(GameObject g, bool inactive, List<T> r) where T : Component {
			if (!inactive && !g.ChainActive) return;
			foreach (var c in g.comps) if (c is T t) r.Add(t);
			foreach (var ch in g.tr.children.ToArray()) Collect(ch.go, inactive, r);
		}
		public T GetComponentInParent<T>() where T : Component {
			for (Transform t = tr; t != null; t = t.parentT)
				if (t.go.ChainActive) foreach (var c in t.go.comps) if (c is T r) return r;
			return null;
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, true, options); }
		public void BroadcastMessage(string methodName) { Broadcast(methodName, null, false); }
		public void BroadcastMessage(string methodName, object value) { Broadcast(methodName, value, true); }
		void Broadcast(string m, object v, bool hasArg) {
			if (!Live) return;
			Engine.Send(this, m, v, hasArg, SendMessageOptions.DontRequireReceiver);
			foreach (var ch in tr.children.ToArray()) ch.go.Broadcast(m, v, hasArg);
		}

		// "name" finds any active object so named; "a/b" walks from a root named "a".
		public static GameObject Find(string name) {
			if (name == null) return null;
			string[] parts = name.TrimStart('/').Split('/');
			foreach (var g in Engine.objects.ToArray()) {
				if (!g.Live || g.name != parts[0]) continue;
				if (parts.Length == 1) { if (!name.StartsWith("/") || g.tr.parentT == null) return g; continue; }
				if (g.tr.parentT != null) continue;
				var t = g.tr.Find(name.TrimStart('/').Substring(parts[0].Length + 1));
				if (t != null && t.go.Live) return t.go;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) {
			foreach (var g in Engine.objects.ToArray()) if (g.Live && g.tag == tag) return g;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(g => g.Live && g.tag == tag).ToArray();
	}
}
