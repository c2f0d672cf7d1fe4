// Stand-in for UnityEngine.GUITexture (legacy 2D overlay): keeps its tint; nothing is drawn.
namespace UnityEngine {
	public class GUITexture : Behaviour {
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}
}
