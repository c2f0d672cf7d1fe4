// Stand-in for Unity's coroutine handle and yield instructions (WaitForSeconds, WaitForEndOfFrame,
// CustomYieldInstruction, AsyncOperation).
using System.Collections;

namespace UnityEngine {
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done, endOfFrame;
		internal object wait;
		internal int waitFrame;
		internal float waitUntil;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction {
		public abstract bool keepWaiting { get; }
	}

	// Scene loads: done when the scene has been built.
	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
	}
}
