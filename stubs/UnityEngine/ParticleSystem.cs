// Stand-in for UnityEngine.ParticleSystem: play state only (looping, as Unity's default); no particles.
namespace UnityEngine {
	public class ParticleSystem : Component {
		bool playing;

		public bool isPlaying { get { return playing && gameObject.activeInHierarchy; } }

		public void Play() { playing = true; }
	}
}
