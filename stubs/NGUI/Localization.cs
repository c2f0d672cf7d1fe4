// Stand-in for NGUI's Localization: texts by key from the "Localization" CSV in Resources (KEY,<language>,...).
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization {
	public static bool localizationHasBeenSet;
	// Told when the language changes; UILocalize components listen while enabled.
	public static event Action onLocalize;

	static Dictionary<string, string[]> mDictionary = new Dictionary<string, string[]>();
	static string[] mLanguages = new string[0];
	static string mLanguage;
	static int mIndex;

	public static string[] knownLanguages { get { Load(); return mLanguages; } }

	public static string language {
		get { Load(); return mLanguage; }
		set {
			Load();
			int i = Array.IndexOf(mLanguages, value);
			if (i < 0) { Debug.LogWarning("Localization: unknown language " + value); return; }
			if (value == mLanguage) return;
			mIndex = i;
			mLanguage = value;
			if (onLocalize != null) onLocalize();
		}
	}

	// The text of key in the selected language (the first language's text when that is empty; until a
	// language is set the first one is selected); the key itself when missing.
	public static string Get(string key) {
		Load();
		string[] vals;
		if (key == null || !mDictionary.TryGetValue(key, out vals)) return key;
		string s = mIndex < vals.Length ? vals[mIndex] : "";
		return string.IsNullOrEmpty(s) && vals.Length > 0 ? vals[0] : s;
	}

	static void Load() {
		if (localizationHasBeenSet) return;
		localizationHasBeenSet = true;
		mDictionary.Clear();
		mLanguages = new string[0];
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (asset == null) { Debug.LogError("Localization: no Localization text asset in Resources"); return; }
		List<string[]> rows = ReadCSV(asset.text);
		if (rows.Count == 0) return;
		mLanguages = new string[rows[0].Length - 1];
		Array.Copy(rows[0], 1, mLanguages, 0, mLanguages.Length);
		for (int r = 1; r < rows.Count; r++) {
			string[] row = rows[r];
			if (row.Length < 2 || row[0] == "") continue;
			string[] vals = new string[row.Length - 1];
			Array.Copy(row, 1, vals, 0, vals.Length);
			mDictionary[row[0]] = vals;
		}
		int i = mLanguage == null ? -1 : Array.IndexOf(mLanguages, mLanguage);
		mIndex = Math.Max(i, 0);
		mLanguage = mLanguages.Length > 0 ? mLanguages[mIndex] : null;
	}

	// Comma-separated rows; a quoted field may hold commas, newlines and "" for a quote; \n in a field is a newline.
	static List<string[]> ReadCSV(string text) {
		List<string[]> rows = new List<string[]>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false, any = false;
		for (int i = 0; i <= text.Length; i++) {
			char c = i < text.Length ? text[i] : '\n';
			if (quoted) {
				if (c != '"') field.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
				else quoted = false;
			} else if (c == '"') { quoted = true; any = true; }
			else if (c == ',') { row.Add(field.ToString().Replace("\\n", "\n")); field.Clear(); any = true; }
			else if (c == '\n') {
				if (any || field.Length > 0) {
					row.Add(field.ToString().Replace("\\n", "\n"));
					rows.Add(row.ToArray());
				}
				row.Clear(); field.Clear(); any = false;
			} else if (c != '\r') { field.Append(c); }
		}
		return rows;
	}
}

// Stand-in for NGUI's UILocalize: keeps its label's text in the selected language.
public class UILocalize : MonoBehaviour {
	public string key;
	bool mStarted;

	// Sets the text of the label (or the sprite name of the sprite) on this object.
	public string value {
		set {
			if (string.IsNullOrEmpty(value)) return;
			UIWidget[] widgets = GetComponents<UIWidget>();
			UIWidget w = widgets.Length > 0 ? widgets[0] : GetComponent<UILabel>();
			if (w is UILabel) ((UILabel)w).text = value;
			else if (w is UISprite) ((UISprite)w).spriteName = value;
		}
	}

	void OnEnable() {
		Localization.onLocalize += OnLocalize;
		if (mStarted) OnLocalize();
	}

	void OnDisable() { Localization.onLocalize -= OnLocalize; }

	void Start() {
		mStarted = true;
		OnLocalize();
	}

	// With no key the label's current text is the key.
	void OnLocalize() {
		if (string.IsNullOrEmpty(key)) {
			UILabel[] labels = GetComponents<UILabel>();
			if (labels.Length > 0) key = labels[0].text;
		}
		if (!string.IsNullOrEmpty(key)) value = Localization.Get(key);
	}
}
