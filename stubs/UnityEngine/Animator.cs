// Stand-in for UnityEngine.Animator: one layer of named states whose normalized time runs with Time.time × speed
// (a state lasts 1 s: the controllers carry no clip lengths or transitions here).
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Behaviour {
		RuntimeAnimatorController controller;
		string state;
		float norm, since;	// the state's normalized time at game time `since`
		float rate = 1;
		Dictionary<string, object> parameters;

		public RuntimeAnimatorController runtimeAnimatorController {
			get { return controller; }
			set { controller = value; state = null; }	// a new controller starts over
		}

		public float speed {
			get { return rate; }
			set { norm = Now(); since = Time.time; rate = value; }
		}

		// Without a time (Unity's -Infinity) a state already playing goes on; otherwise it starts at normalizedTime.
		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }

		public void Play(string stateName, int layer, float normalizedTime) {
			if (float.IsNegativeInfinity(normalizedTime)) {
				if (state == stateName) return;
				normalizedTime = 0;
			}
			state = stateName;
			norm = normalizedTime;
			since = Time.time;
		}

		public void SetBool(string name, bool value) {
			if (parameters == null) parameters = new Dictionary<string, object>();
			parameters[name] = value;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo(state, state == null ? 0 : Now());
		}

		float Now() { return norm + (Time.time - since) * rate; }
	}

	public struct AnimatorStateInfo {
		readonly string name;
		readonly float time;

		internal AnimatorStateInfo(string name, float time) { this.name = name; this.time = time; }

		// Whole plays are the integer part, as in Unity (a state that is not followed keeps counting past 1).
		public float normalizedTime { get { return time; } }

		public bool IsName(string name) { return this.name != null && (name == this.name || name == "Base Layer." + this.name); }
	}

	// Stand-in for UnityEngine.RuntimeAnimatorController: an animator controller asset (no state data here).
	public class RuntimeAnimatorController : Object {
	}

	// Stand-in for UnityEngine.AnimationClip (an asset reference; no clip data here).
	public class AnimationClip : Object {
	}
}
