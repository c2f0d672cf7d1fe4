// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: parts attached to a GameObject.
using System;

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
		public Component GetComponent(Type type) => go.GetComponent(type);
		public Component GetComponent(string type) => go.GetComponent(type);
		public T[] GetComponents<T>() where T : Component => go.GetComponents<T>();
		public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() where T : Component => go.GetComponentInParent<T>();
		public bool CompareTag(string tag) => go.CompareTag(tag);
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { go.BroadcastMessage(methodName, value); }
	}

	public class Behaviour : Component {
		internal bool en = true;
		public bool enabled {
			get => en;
			set { if (en == value) return; en = value; if (this is MonoBehaviour mb) Engine.EnabledChanged(mb); }
		}
		public bool isActiveAndEnabled => en && go != null && go.activeInHierarchy;
	}
}
