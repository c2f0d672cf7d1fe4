/*
 * Counts down 3, 2, 1 on a label, one step per second, then resumes play.
 */
using UnityEngine;

public class WaitResume : MonoBehaviour {
		public UILabel m_txtTime;
		private float m_time = 0.0f;
		private bool m_isStart = false;
		private float m_timeleft = 3.0f;
	
		void Start() {
		}
	
		void Update() {
		}
	
		void FixedUpdate() {
			if( m_isStart ) {
					// Accumulates time in FixedUpdate, and at each full second shows the next
					// number. Once the shown 1 has lasted a second, it stops, hides the resume
					// view and shows play, about three seconds after StartTime.
					if( m_time < 1.0f ) {
							m_time += Time.deltaTime;
					}
					else {
							m_time = 0.0f;
							if( m_timeleft > 1.0f ) {
									m_timeleft--;
									m_txtTime.text = string.Format("{0}",((int)m_timeleft));
							}
							else {
									m_isStart = false;
									if(UIGamePlay.instance) {
											UIGamePlay.instance.ShowResume( false );
											UIPlayManage.instance.ShowPlay(true);
									}
							}
					}
			}
		}
	
		public void StartTime() {
				m_isStart = true;
				m_timeleft = 3.0f;
				m_txtTime.text = string.Format("{0}",((int)m_timeleft));
		}
}
