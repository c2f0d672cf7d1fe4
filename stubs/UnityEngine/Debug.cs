// Stand-in for UnityEngine.Debug: log lines go to stderr (stdout is the player's screen).
using System;

namespace UnityEngine {
	public static class Debug {
		public static int errorCount;	// errors and exceptions logged so far (for tests)
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { errorCount++; Console.Error.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { errorCount++; Console.Error.WriteLine("Exception: " + e); }
	}
}
