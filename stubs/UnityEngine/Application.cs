// Stand-in for UnityEngine.Application (+NetworkReachability): scene loading, quit, reachability.
using System;
using System.IO;

namespace UnityEngine {
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

	public static class Application {
		public static void LoadLevel(string name) { if (Engine.CheckScene(name)) Engine.pendingLoad = name; }
		public static AsyncOperation LoadLevelAsync(string levelName) {
			if (!Engine.CheckScene(levelName)) return null;
			Engine.pendingLoad = levelName;
			return Engine.pendingOp = new AsyncOperation();
		}
		public static string loadedLevelName => Engine.loadedScene;
		public static void Quit() { Engine.quitRequested = true; }
		public static NetworkReachability internetReachability =>
			Engine.offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; } = -1;
		// The device's data folder: the one holding the prefs file.
		public static string persistentDataPath => Path.GetDirectoryName(Path.GetFullPath(Engine.prefsPath));
		// No renderer: the screenshot file (in persistentDataPath, as on a device) holds a 1x1 image.
		public static void CaptureScreenshot(string filename) {
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Convert.FromBase64String(
				"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
		}
	}
}
