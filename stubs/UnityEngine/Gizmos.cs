// Stand-in for UnityEngine.Gizmos: editor scene-view drawing; there is no scene view, so shapes are not drawn.
namespace UnityEngine {
	public static class Gizmos {
		public static Color color { get; set; } = Color.white;

		public static void DrawSphere(Vector3 center, float radius) {
		}
	}
}
