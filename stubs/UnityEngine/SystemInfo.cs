// Stand-in for UnityEngine.SystemInfo: the device id is generated once and kept in PlayerPrefs under "__device_id".
namespace UnityEngine {
	public static class SystemInfo {
		const string Key = "__device_id";

		public static string deviceUniqueIdentifier {
			get {
				string id = PlayerPrefs.GetString(Key, "");
				if (id == "") {
					id = System.Guid.NewGuid().ToString("N");
					PlayerPrefs.SetString(Key, id);
					PlayerPrefs.Save();
				}
				return id;
			}
		}
	}
}
