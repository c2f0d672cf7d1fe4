// Stand-in for the Umeng analytics SDK (Umeng.Analytics): logs what it is told while its log is enabled.
using UnityEngine;

namespace Umeng {
	public static class Analytics {
		static bool logEnabled = true;

		internal static void Log(string what) {
			if (logEnabled) Debug.Log("Umeng: " + what);
		}

		/// <summary>
		/// Nothing reaches Umeng here: the key and channel are only logged.
		/// </summary>
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId) {
			Log("start app " + appKey + " channel " + channelId);
		}

		public static void SetLogEnabled(bool value) {
			logEnabled = value;
		}

		public static void Event(string eventId) { Log("event " + eventId); }

		public static void Event(string eventId, string label) { Log("event " + eventId + " (" + label + ")"); }

		public static void EventBegin(string eventId) { Log("event begin " + eventId); }

		public static void EventEnd(string eventId) { Log("event end " + eventId); }

		public static void PageBegin(string pageName) { Log("page begin " + pageName); }

		public static void PageEnd(string pageName) { Log("page end " + pageName); }
	}
}
