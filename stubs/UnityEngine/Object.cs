// Stand-in for UnityEngine.Object: names, ids, destroy/instantiate, and "destroyed equals null".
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

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (!go) return;
			if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
			go.keep = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null);

		public static T[] FindObjectsOfType<T>() where T : Object {
			var r = new List<T>();
			foreach (var go in Engine.objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				if (go is T g) r.Add(g);
				foreach (var c in go.comps) if (c is T t && (!(c is Behaviour b) || b.enabled)) r.Add(t);
			}
			return r.ToArray();
		}
	}
}
