// Stand-in for UnityEngine.Time: simulated game clock advanced by Engine.Frame.
namespace UnityEngine {
	public static class Time {
		internal static float t, dt, udt, ft;
		internal static bool inFixed;
		static float scale = 1f;
		public static float time => inFixed ? ft : t;
		public static float deltaTime => inFixed ? fixedDeltaTime : dt;
		/// <summary>
		/// Gives the raw frame delta in this stub, unlike Unity, which smooths deltaTime over
		/// recent frames.
		/// </summary>
		public static float smoothDeltaTime => dt;
		public static float unscaledDeltaTime => udt;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get => scale; set => scale = value < 0f ? 0f : value; }
		public static int frameCount { get; internal set; }
		internal static void Reset() { t = dt = udt = ft = 0f; inFixed = false; scale = 1f; fixedDeltaTime = 0.02f; frameCount = 0; }
	}
}
