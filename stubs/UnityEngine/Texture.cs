// Stand-in for UnityEngine.Texture (an asset reference; no pixels here).
namespace UnityEngine {
	public class Texture : Object {
	}
}
