// Stand-in for UnityEngine.Vector2 and Vector4: small vector values.
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector4 {
		public float x, y, z, w;
	}
}
