// Stand-in for UnityEngine.Renderer and SkinnedMeshRenderer: hold the material; nothing is drawn.
namespace UnityEngine {
	public class Renderer : Component {
		Material shared;

		// As Unity: the first access gives this renderer its own copy of the material.
		public Material material {
			get {
				if (shared == null || shared.owner != this) {
					shared = shared == null ? new Material() : new Material(shared);
					shared.owner = this;
				}
				return shared;
			}
		}
	}

	public class SkinnedMeshRenderer : Renderer {
	}
}
