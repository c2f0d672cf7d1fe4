// Stand-in for UnityEngine.Handheld and AndroidActivityIndicatorStyle: device UI settings, logged.
namespace UnityEngine {
	public enum AndroidActivityIndicatorStyle { DontShow = -1 }

	public static class Handheld {
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) {
			Debug.Log("Handheld: activity indicator style " + style);
		}
	}
}
