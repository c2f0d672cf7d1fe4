// Stand-in for the Umeng game analytics SDK (Umeng.GA): logs what it is told.
using UnityEngine;

namespace Umeng {
	public static class GA {
		public enum PaySource { Source9 = 9 }

		public static void Buy(string item, int amount, double price) {
			Analytics.Log("buy " + item + " x" + amount + " at " + price);
		}

		public static void Pay(double cash, PaySource source, double coin) {
			Analytics.Log("pay " + cash + " via " + source + " for " + coin);
		}

		public static void Use(string item, int amount, double price) {
			Analytics.Log("use " + item + " x" + amount + " at " + price);
		}
	}
}
