// Stand-in for UnityEngine.Animator: one layer of named states whose normalized time runs with Time.time × speed.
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
			set { controller = value; state = null; }	// a new controller starts over in its entry state
		}

		public float speed {
			get { return rate; }
			set { Advance(); norm = Now(); since = Time.time; rate = value; }
		}

		// Without a time (Unity's -Infinity) a state already playing goes on; otherwise it starts at normalizedTime.
		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }

		public void Play(string stateName, int layer, float normalizedTime) {
			Advance();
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
			Advance();
			return new AnimatorStateInfo(state, state == null ? 0 : Now());
		}

		float Length() { return controller != null ? controller.LengthOf(state) : 1f; }

		float Now() { return norm + (Time.time - since) * rate / Length(); }

		// Enters the controller's entry state, and follows exit transitions of states that have ended.
		void Advance() {
			if (state == null && controller != null && controller.entry != null) {
				state = controller.entry; norm = 0; since = Time.time;
			}
			string next;
			while (controller != null && rate > 0 && (next = controller.NextOf(state)) != null && Now() >= 1) {
				since += (1 - norm) * Length() / rate;
				state = next;
				norm = 0;
			}
		}
	}

	public struct AnimatorStateInfo {
		readonly string name;
		readonly float time;

		internal AnimatorStateInfo(string name, float time) { this.name = name; this.time = time; }

		// Whole plays are the integer part, as in Unity (a state that is not followed keeps counting past 1).
		public float normalizedTime { get { return time; } }

		public bool IsName(string name) { return this.name != null && (name == this.name || name == "Base Layer." + this.name); }
	}

	// Stand-in for UnityEngine.RuntimeAnimatorController: the states of an animator controller asset.
	public class RuntimeAnimatorController : Object {
		readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
		readonly Dictionary<string, string> exits = new Dictionary<string, string>();
		internal string entry;

		// Scene data, not Unity API: a state, its length in seconds (1 s for states never added) and the state
		// it passes to when it has played once (null: it stays). The first state added is the entry state.
		public void AddState(string name, float length, string next = null) {
			if (entry == null) entry = name;
			lengths[name] = System.Math.Max(length, 0.001f);
			if (next != null) exits[name] = next;
		}

		internal float LengthOf(string name) { float l; return name != null && lengths.TryGetValue(name, out l) ? l : 1f; }

		internal string NextOf(string name) { string n; return name != null && exits.TryGetValue(name, out n) ? n : null; }
	}

	// Stand-in for UnityEngine.AnimationClip (an asset reference; no clip data here).
	public class AnimationClip : Object {
	}
}
