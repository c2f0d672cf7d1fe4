// Stand-in for UnityEngine.Resources (+TextAsset, AudioClip): assets read from files under Engine.resourcesRoot.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine {
	public class TextAsset : Object {
		readonly byte[] data;
		internal TextAsset(string name, byte[] data) { objName = name; this.data = data; }
		public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
		public override string ToString() => text;
	}

	public class AudioClip : Object {
		/// <summary>
		/// Always stays 0 for clips loaded here, since Load only sets the name and never reads the
		/// audio data, unlike Unity, which gives the clip's real duration.
		/// </summary>
		public float length { get; internal set; }
	}

	public static class Resources {
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly string[] textExt = { ".txt", ".csv", ".json", ".bytes", ".xml", ".html", ".htm", ".yaml" };
		static readonly string[] audioExt = { ".ogg", ".wav", ".mp3", ".aif", ".aiff" };

		public static Object Load(string path) {
			if (string.IsNullOrEmpty(path)) return null;
			if (cache.TryGetValue(path, out var hit) && hit) return hit;
			string file = FindFile(path);
			if (file == null) return null;
			string name = Path.GetFileNameWithoutExtension(file), ext = Path.GetExtension(file).ToLowerInvariant();
			Object o = null;
			if (ext == ".prefab") o = LoadPrefab(file, name);
			else if (audioExt.Contains(ext)) o = new AudioClip { objName = name };
			else if (textExt.Contains(ext)) o = new TextAsset(name, File.ReadAllBytes(file));
			// A file with any other extension, such as an image, leaves o null, so Load returns
			// null, unlike Unity, which returns such a file as an asset (a texture, for instance).
			if (o != null) cache[path] = o;
			return o;
		}
		public static T Load<T>(string path) where T : Object => Load(path) as T;

		// resourcesRoot/<path>.<ext>, matching names case-insensitively as Unity does.
		static string FindFile(string path) {
			string dir = Engine.resourcesRoot;
			string[] parts = path.Replace('\\', '/').Split('/');
			for (int i = 0; i < parts.Length; i++) {
				if (!Directory.Exists(dir)) return null;
				bool last = i == parts.Length - 1;
				var hits = last
					? Directory.GetFiles(dir).Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), parts[i], StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".meta")).OrderBy(f => f).ToArray()
					: Directory.GetDirectories(dir).Where(d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)).ToArray();
				if (hits.Length == 0) return null;
				dir = hits.FirstOrDefault(h => Path.GetFileName(h).StartsWith(parts[i], StringComparison.Ordinal)) ?? hits[0];
			}
			return dir;
		}

		// Prefab file: one line per object, "<path> <Script>..." with "." the root and "a/b" a child path.
		static GameObject LoadPrefab(string file, string name) {
			var root = Engine.NewAsset(name);
			foreach (var raw in File.ReadAllLines(file)) {
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				GameObject g = root;
				if (w[0] != ".")
					foreach (var part in w[0].Split('/')) {
						var t = g.transform.Find(part);
						g = t != null ? t.gameObject : Engine.BlankChild(g, part);
					}
				for (int i = 1; i < w.Length; i++) {
					Type type = Engine.FindType(w[i]);
					if (type == null) Debug.LogError("Prefab " + file + ": unknown script " + w[i]);
					else if (g.GetComponents<Component>().All(c => c.GetType() != type)) Engine.AddToAsset(g, type);
				}
			}
			return root;
		}
	}
}
