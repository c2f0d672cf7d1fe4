// Stand-in for UnityEngine.Object: names, ids, destroy/instantiate, and "destroyed equals null".
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static int lastId;
		internal int instanceId = ++lastId;
		internal bool destroyed;
		internal string objName = "";

		public string name { get => GetName(); set => SetName(value); }
		internal virtual string GetName() => objName;
		internal virtual void SetName(string v) { objName = v; }
		public int GetInstanceID() => instanceId;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;
		public static bool operator ==(Object a, Object b) {
			bool an = !a, bn = !b;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object ob ? this == ob : o == null && !this;
		public override int GetHashCode() => instanceId;

		public static void Destroy(Object obj) { Engine.ScheduleDestroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.ScheduleDestroy(obj, t); }
		public static void DestroyObject(Object obj) { Engine.ScheduleDestroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Engine.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (!go) return;
			if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
			go.keep = true;
		}

		public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null);

		public static Object FindObjectOfType(Type type) { var a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type type) {
			var r = new List<Object>();
			foreach (var go in Engine.objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) r.Add(go);
				foreach (var c in go.comps) if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) r.Add(c);
			}
			return r.ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
	}
}
