// Stand-in for the engine's Android Java side, com.unity3d.player.UnityPlayer: the current activity, and UnitySendMessage, delivered on the main thread in the next frame.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player {
	public class UnityPlayerActivity {
	}

	public class UnityPlayer {
		public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();

		static readonly Queue<string[]> pending = new Queue<string[]>();
		static GameObject pump;

		// As on Android: queued, then SendMessage to the active object of that name on the main thread.
		public static void UnitySendMessage(string objectName, string method, string arg) {
			lock (pending) pending.Enqueue(new[] { objectName, method, arg });
			if (!pump) {
				pump = new GameObject("UnityPlayer messages");
				pump.AddComponent<MessagePump>();
				Object.DontDestroyOnLoad(pump);
			}
		}

		internal class MessagePump : MonoBehaviour {
			void Update() {
				while (true) {
					string[] m;
					lock (pending) {
						if (pending.Count == 0) return;
						m = pending.Dequeue();
					}
					GameObject go = GameObject.Find(m[0]);
					if (go) go.SendMessage(m[1], m[2]);
					else Debug.LogWarning("UnitySendMessage: object " + m[0] + " not found!");
				}
			}
		}
	}
}
