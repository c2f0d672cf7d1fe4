// Stand-in for the Android payment plugin com.drarilix.draderel.unitypay: no billing here, so every recharge ends unpaid.
using com.unity3d.player;
using UnityEngine;

namespace com.drarilix.draderel {
	public static class unitypay {
		// The scene object that receives the plugin's answers (the game's Recharge script sits on it).
		public const string Receiver = "Recharge";
		public const string Channel = "local";

		public static void InitPay(object activity) {
			Debug.Log("unitypay: InitPay");
		}

		public static string Readchannel(object activity) {
			return Channel;
		}

		// 0: the request is accepted; the outcome comes later as a message to the Receiver object.
		public static int Recharge(int pointid, object activity) {
			Debug.Log("unitypay: Recharge " + pointid + " -> unpaid");
			UnityPlayer.UnitySendMessage(Receiver, "rechargefailed", pointid.ToString());
			return 0;
		}
	}
}
