// Stand-in for UnityEngine.PlayerPrefs: key/value store kept in the text file Engine.prefsPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, object> data;

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue) => Data.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => Data.ContainsKey(key);

		// Lines "<i|f|s>\t<key>\t<value>", with \\, \t, \n, \r escaped.
		public static void Save() {
			var sb = new StringBuilder();
			foreach (var kv in Data) {
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(t).Append('\t').Append(Esc(kv.Key)).Append('\t').Append(Esc(v)).Append('\n');
			}
			string path = Engine.prefsPath, dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllText(path, sb.ToString());
		}

		/// <summary>
		/// Every Set writes the whole file at once, whereas Unity keeps changes in memory until
		/// Save is called or the application quits.
		/// </summary>
		static void Set(string key, object value) { Data[key] = value; Save(); }
		internal static void Unload() { data = null; }

		static Dictionary<string, object> Data {
			get {
				if (data != null) return data;
				data = new Dictionary<string, object>();
				if (!File.Exists(Engine.prefsPath)) return data;
				foreach (var line in File.ReadAllLines(Engine.prefsPath)) {
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string k = Unesc(p[1]), v = Unesc(p[2]);
					if (p[0] == "i" && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) data[k] = i;
					else if (p[0] == "f" && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) data[k] = f;
					else if (p[0] == "s") data[k] = v;
				}
				return data;
			}
		}

		static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unesc(string s) {
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}
