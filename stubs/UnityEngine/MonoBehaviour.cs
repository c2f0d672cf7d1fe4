// Stand-in for UnityEngine.MonoBehaviour: scripts with life-cycle messages, coroutines and Invoke.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool awoken, onEnabled, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value) {
			var m = Engine.FindMethod(GetType(), methodName, value != null ? 1 : 0, value) ?? Engine.FindMethod(GetType(), methodName, 0, null);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var e = (IEnumerator)Engine.Call(this, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			return e == null ? null : Engine.StartRoutine(this, e, methodName);
		}
		public void StopCoroutine(string methodName) { Engine.StopRoutines(this, co => co.method == methodName); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopRoutines(this, co => co.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Engine.StopRoutines(this, co => co == routine); }
		public void StopAllCoroutines() { Engine.StopRoutines(this, co => true); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.mb == this); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.mb == this && i.name == methodName); }
		public bool IsInvoking() => Engine.invokes.Exists(i => i.mb == this);
		public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.mb == this && i.name == methodName);

		public static void print(object message) { Debug.Log(message); }
	}
}
