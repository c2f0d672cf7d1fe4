// Stand-in for UnityEngine.Material: a colour and a main texture; nothing is shaded.
namespace UnityEngine {
	public class Material : Object {
		internal Renderer owner;	// the renderer this instance was copied for (Renderer.material)

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }

		public Material() {
		}

		public Material(Material source) {
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}
}
