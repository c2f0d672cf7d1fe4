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
			// On a blank object this adds and returns a component it lacks, where Unity's
			// GetComponent returns null for a missing component; abstract and non-Component types
			// still give null here.
			if (blank && !type.IsAbstract && typeof(Component).IsAssignableFrom(type)) return AddComponent(type);
			return null;
		}
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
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

		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options); }

		// Any active object so named.
		public static GameObject Find(string name) => Engine.objects.Find(g => g.Live && g.name == name);
	}
}
