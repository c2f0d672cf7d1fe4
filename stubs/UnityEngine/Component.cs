// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: parts attached to a GameObject.

namespace UnityEngine {
	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		internal override string GetName() => go != null ? go.name : objName;
		internal override void SetName(string v) { if (go != null) go.name = v; else objName = v; }
		public GUITexture guiTexture => GetComponent<GUITexture>();

		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public T[] GetComponents<T>() where T : Component => go.GetComponents<T>();
		public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>();
		public bool CompareTag(string tag) => go.CompareTag(tag);
	}

	public class Behaviour : Component {
		internal bool en = true;
		public bool enabled {
			get => en;
			set { if (en == value) return; en = value; if (this is MonoBehaviour mb) Engine.EnabledChanged(mb); }
		}
	}
}
