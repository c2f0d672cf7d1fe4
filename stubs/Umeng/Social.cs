// Stand-in for the share SDK (global Social and Platform): logs what it is told; a share succeeds and tells its delegate at once.
using UnityEngine;

public enum Platform { WEIXIN_CIRCLE }

public static class Social {
	public delegate void ShareDelegate(Platform platform, int stCode, string errorMsg);

	public static class STCode {
		public const int Success = 200;
	}

	static bool logOpen = true;
	static string targetUrl = "";

	static void Log(string what) {
		if (logOpen) Debug.Log("Social: " + what);
	}

	public static void OpenLog(bool open) { logOpen = open; }

	public static void SetAppKey(string appKey) { Log("app key " + appKey); }

	public static void SetWechatAppId(string appId) { Log("wechat app id " + appId); }

	public static void SetTargetUrl(string url) {
		targetUrl = url;
		Log("target url " + url);
	}

	public static void DirectShare(Platform platform, string text, string imagePath, ShareDelegate callback) {
		Log("share to " + platform + ": " + text + (string.IsNullOrEmpty(imagePath) ? "" : " [" + imagePath + "]") + " -> " + targetUrl);
		if (callback != null) callback(platform, STCode.Success, "");
	}
}
