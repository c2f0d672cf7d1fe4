/*
 * Shows one timed item's icon and a slider for the share of its time that remains.
 */
using UnityEngine;

public class Useitem : MonoBehaviour {
		public GameObject m_slider;
		public GameObject m_useIcon;
		private float m_useTime = 0.0f;
		private float m_useMaxTime = 1.0f;
	
		void Start() {

		}

		void Update() {
		}
	
		public void SetUseIcon( string strIcon ) {
				m_useIcon.GetComponent<UISprite>().spriteName = strIcon;
		}
	
		public void SetSliderMaxValue( float value ) {
				m_useMaxTime = value;
		}
	
		public void SetSliderValue( float value ) {
				// Writes the slider and keeps a copy of the value, which GetSliderValue returns.
				m_slider.GetComponent<UISlider>().value = value;
				m_useTime = value;
		}
	
		public float GetSliderValue() {
				return m_useTime;
		}
}
