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

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
	}
}
