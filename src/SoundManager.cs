/*
 * Plays the game's short sounds by name (Resources/Sounds/<name>) on its AudioSource at the saved
 * sound volume, and stays silent while sound is switched off in the settings.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public static SoundManager instance = null;

	public AudioSource m_audioSource;

	void Awake () {
		instance = this;
	}

	public void PlayingSound(string name) {
		if (!PlayerData.audio_on) {
			return;
		}
		m_audioSource.clip = Resources.Load("Sounds/" + name) as AudioClip;
		m_audioSource.volume = PlayerData.audio_volumn;
		m_audioSource.Play();
	}
}
