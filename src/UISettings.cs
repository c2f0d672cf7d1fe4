/*
 * Keeps the settings panel's sound and music switches in step with PlayerData. Awake pushes the
 * stored flags into the widgets, and Start wires the close button and the two toggle buttons. Each
 * toggle click flips the stored flag through the matching setter. The setters play the feedback
 * sound, update the toggle and on/off labels, and write the flag back. The two volume handlers
 * copy a slider's current value into PlayerData.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UISettings : MonoBehaviour {
		
		public GameObject m_btnClose;
		public GameObject m_btnAudio;
		public GameObject m_btnMusic;
		public GameObject m_txtAudioOn;
		public GameObject m_txtAudioOff;
		public GameObject m_txtMusicOn;
		public GameObject m_txtMusicOff;
		public GameObject m_sliderAudio;
		public GameObject m_sliderMusic;
		
		void Awake() {
				SetAudioOnOff( PlayerData.audio_on );
				SetMusicOnOff( PlayerData.music_on );
		}
		
		void Start() {
				UIEventListener.Get( m_btnClose ).onClick = OnClose;
				UIEventListener.Get( m_btnAudio ).onClick = OnAudioOnOff;
				UIEventListener.Get( m_btnMusic ).onClick = OnMusicOnOff;
		}
		
		void Update() {
		}
		
		void OnClose( GameObject obj ) {
				OnReturn();
		}
		
		void OnReturn() {
				SoundManager.instance.PlayingSound("ok");
				UIManage.instance.ShowWelcome();
		}
		
		void OnAudioOnOff( GameObject obj ) {
				// Flips the stored PlayerData flag rather than reading the toggle's own value.
				SetAudioOnOff( !PlayerData.audio_on );
		}
		
		void OnMusicOnOff( GameObject obj ) {
				SetMusicOnOff( !PlayerData.music_on );
		}
		
		/// <summary>
		/// Plays "ok" when switching on and "back" when switching off, before the widgets change.
		/// The UIToggle gets the inverse of isOn, so a checked toggle means off. The Off label
		/// shows when isOn is false and the On label when it is true.
		/// </summary>
		void SetAudioOnOff( bool isOn ) {
			if( isOn )
			{
				SoundManager.instance.PlayingSound("ok");
			}
			else
			{
				SoundManager.instance.PlayingSound("back");
			}	
			m_btnAudio.GetComponent<UIToggle>().value = !isOn;
			m_txtAudioOff.SetActive( !isOn );
			m_txtAudioOn.SetActive( isOn );
			PlayerData.audio_on = isOn;
		}
		
		void SetMusicOnOff( bool isOn ) {
			if( isOn )
			{
				SoundManager.instance.PlayingSound("ok");
			}
			else
			{
				SoundManager.instance.PlayingSound("back");
			}
			m_btnMusic.GetComponent<UIToggle>().value = !isOn;
			m_txtMusicOff.SetActive( !isOn );
			m_txtMusicOn.SetActive( isOn );
			PlayerData.music_on = isOn;
		}
		
		public void OnChangeAudioVolumn() {
				// Stores the NGUI slider value, which runs from 0 to 1, unchanged, and logs it.
				PlayerData.audio_volumn = m_sliderAudio.GetComponent<UISlider>().value;
				Debug.Log( string.Format("Audio volumn is {0}",PlayerData.audio_volumn) );
		}
		
		public void OnChangeMusicVolumn() {
				PlayerData.music_volumn = m_sliderMusic.GetComponent<UISlider>().value;
				Debug.Log( string.Format("Music volumn is {0}",PlayerData.music_volumn) );
		}
}
