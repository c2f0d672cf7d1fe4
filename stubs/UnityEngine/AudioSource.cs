// Stand-in for UnityEngine.AudioSource: plays a clip in real time (no sound device); playing until the clip's length has passed unless looping.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		bool playing;
		float started;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool mute { get; set; }
		public bool loop { get; set; }

		public bool isPlaying {
			get { return playing && clip != null && enabled && gameObject.activeInHierarchy && (loop || Time.unscaledTime - started < clip.length); }
		}

		public void Play() {
			playing = clip != null;
			started = Time.unscaledTime;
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
