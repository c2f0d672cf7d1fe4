// Stand-in for UnityEngine.Input (+KeyCode): keys and mouse as the player sets them, edges per frame.
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode {
		Escape = 27, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}

	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), releaseNext = new HashSet<KeyCode>();
		static bool mouseWant, mouseHeld, mouseDown, mouseUp;
		static Vector3 mousePos, mouseWantPos;

		// Player hooks: a key press (down next frame, up the frame after); the mouse state for the next frames.
		public static void Press(KeyCode k) { queued.Add(k); }
		public static void SetMouse(Vector3 pos, bool pressed) { mouseWantPos = pos; mouseWant = pressed; }

		public static bool GetKeyDown(KeyCode k) => down.Contains(k);
		public static bool GetKeyUp(KeyCode k) => up.Contains(k);
		public static bool anyKeyDown => down.Count > 0 || mouseDown;
		public static Vector3 mousePosition => mousePos;
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

		// Called at the start of each frame.
		internal static void Advance() {
			down.Clear(); up.Clear();
			foreach (var k in releaseNext) { held.Remove(k); up.Add(k); }
			releaseNext.Clear();
			foreach (var k in queued) if (held.Add(k)) { down.Add(k); releaseNext.Add(k); }
			queued.Clear();
			mouseDown = mouseWant && !mouseHeld; mouseUp = !mouseWant && mouseHeld;
			mouseHeld = mouseWant; mousePos = mouseWantPos;
		}
		internal static void Reset() {
			held.Clear(); down.Clear(); up.Clear(); queued.Clear(); releaseNext.Clear();
			mouseWant = mouseHeld = mouseDown = mouseUp = false; mousePos = mouseWantPos = Vector3.zero;
		}
	}
}
