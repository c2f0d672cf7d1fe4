// The start: plays Unity's part. Registers the scenes, loads Splash, runs frames and reads typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// The server stand-in's default address unless a setting names another.
		NetworkManger.host_domain = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:8421/";
		if (Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1") Engine.offline = true;
		for (int i = 0; i < args.Length; i++) {
			switch (args[i]) {
			case "--prefs": Engine.prefsPath = args[++i]; break;
			case "--server": NetworkManger.host_domain = args[++i]; break;
			case "--offline": Engine.offline = true; break;
			default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		Start();
		string line;
		while (!Engine.quitRequested && (line = Console.In.ReadLine()) != null) {
			string reply = Command(line);
			if (reply != null) Console.Write(reply);
			if (reply == null) break;
		}
		return 0;
	}

	/// The scene table, then Splash as the first scene.
	public static void Start()
	{
		Scenes.Register();
		Engine.LoadScene("Splash");
	}

	/// Runs one typed command; returns what it prints, or null for quit.
	public static string Command(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		string arg = line.Trim().Substring(w[0].Length).Trim();
		switch (w[0]) {
		case "quit": return null;
		case "wait":
			Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
			return "";
		case "show": return Screen(arg);
		case "key": {
			KeyCode k;
			if (!Enum.TryParse(arg, true, out k)) return "no key " + arg + "\n";
			Input.Press(k);
			Engine.Frame();
			Engine.Frame();
			return "";
		}
		case "click": {
			GameObject go = Find(arg);
			if (go == null) return "no object " + arg + "\n";
			if (!go.activeInHierarchy) return "refused: " + arg + " is hidden\n";
			UIButton b = Has<UIButton>(go);
			if (b != null && !b.isEnabled) return "refused: " + arg + " is disabled\n";
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			Engine.Frame();
			return "";
		}
		case "type": {
			// type <object> <text>: keyboard input into a field; the label shows (and the game reads) the text
			GameObject go = Find(w.Length > 1 ? w[1] : "");
			if (go == null || !go.activeInHierarchy) return "no visible field " + arg + "\n";
			go.GetComponent<UILabel>().text = arg.Substring(w[1].Length).Trim();
			Engine.Frame();
			return "";
		}
		case "slide": {
			GameObject go = Find(w.Length > 1 ? w[1] : "");
			if (go == null || !go.activeInHierarchy) return "no visible slider " + arg + "\n";
			Has<UISlider>(go).value = float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture);
			Engine.Frame();
			return "";
		}
		case "drag": {
			// drag x1 y1 x2 y2: a swipe over a few frames, in screen pixels
			float[] p = new float[4];
			for (int i = 0; i < 4; i++) p[i] = float.Parse(w[i + 1], System.Globalization.CultureInfo.InvariantCulture);
			Input.SetMouse(new Vector3(p[0], p[1], 0), true);
			Engine.Frame();
			Input.SetMouse(new Vector3((p[0] + p[2]) / 2, (p[1] + p[3]) / 2, 0), true);
			Engine.Frame();
			Input.SetMouse(new Vector3(p[2], p[3], 0), false);
			Engine.Frame();
			Engine.Frame();
			return "";
		}
		case "hit": {
			if (Controller.instace == null) return "no runner\n";
			Controller.instace.OnHit(arg);
			Engine.Frame();
			return "";
		}
		default: return "unknown command " + w[0] + "\n";
		}
	}

	/// A component the object has, without adding one to a blank object as GetComponent does.
	public static T Has<T>(GameObject go) where T : Component
	{
		T[] all = go.GetComponents<T>();
		return all.Length > 0 ? all[0] : null;
	}

	/// An object by path from a root ("UI Root/UIManage/btn") or by name anywhere, visible ones first;
	/// "name@N" is the N-th visible one of that name or path (rows of a list share one name).
	public static GameObject Find(string name)
	{
		GameObject hidden = null;
		int at = name.LastIndexOf('@'), skip = 0;
		if (at > 0 && int.TryParse(name.Substring(at + 1), out skip)) {
			name = name.Substring(0, at);
			skip--;
		}
		foreach (GameObject root in Engine.Roots()) {
			GameObject found = Find(root, root.name, name, ref hidden, ref skip);
			if (found != null) return found;
		}
		return hidden;
	}

	static GameObject Find(GameObject go, string path, string name, ref GameObject hidden, ref int skip)
	{
		if (path == name || go.name == name) {
			if (!go.activeInHierarchy) { if (hidden == null) hidden = go; }
			else if (skip-- <= 0) return go;
		}
		foreach (Transform t in go.transform) {
			GameObject found = Find(t.gameObject, path + "/" + t.name, name, ref hidden, ref skip);
			if (found != null) return found;
		}
		return null;
	}

	/// The visible screen: each active label's text, sprite names and clickable objects, as paths.
	public static string Screen(string under)
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject root in Engine.Roots()) Print(root, root.name, under, sb);
		return sb.ToString();
	}

	static void Print(GameObject go, string path, string under, StringBuilder sb)
	{
		if (!go.activeInHierarchy) return;
		if (under == "" || path.StartsWith(under)) {
			UILabel label = Has<UILabel>(go);
			UISprite sprite = Has<UISprite>(go);
			UIButton b = Has<UIButton>(go);
			bool click = b != null || Has<UIEventListener>(go) != null;
			string s = "";
			if (label != null && label.isVisible && !string.IsNullOrEmpty(label.text)) s += " \"" + label.text.Replace("\n", "\\n") + "\"";
			if (sprite != null && sprite.isVisible && !string.IsNullOrEmpty(sprite.spriteName)) s += " [" + sprite.spriteName + "]";
			if (click) s += b != null && !b.isEnabled ? " (disabled)" : " (click)";
			if (s != "") sb.Append(path).Append(s).Append('\n');
		}
		foreach (Transform t in go.transform) Print(t.gameObject, path + "/" + t.name, under, sb);
	}
}
