// Stand-in for UnityEngine.Handheld and AndroidActivityIndicatorStyle: device UI settings, logged.
namespace UnityEngine {
	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	public static class Handheld {
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) {
			Debug.Log("Handheld: activity indicator style " + style);
		}
	}
}
