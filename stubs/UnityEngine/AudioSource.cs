// Stand-in for UnityEngine.AudioSource: keeps its clip and settings; there is no sound device, so Play has nothing to start.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool mute { get; set; }

		public void Play() {
		}

		// As Unity: a temporary "One shot audio" object plays the clip and is destroyed when it ends.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Object.Destroy(go, clip != null ? clip.length : 0);
		}
	}
}
