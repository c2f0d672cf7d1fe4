// Stand-in for UnityEngine.ParticleSystem: there are no particles, so Play has nothing to emit.
namespace UnityEngine {
	public class ParticleSystem : Component {
		public void Play() {
		}
	}
}
