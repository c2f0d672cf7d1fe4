/*
 * Shows the player's stored name on the sign-up panel and wires its close and get buttons; closing
 * returns to the welcome screen.
 */
using UnityEngine;

public class UISignUp : MonoBehaviour {
		
		public GameObject m_btnClose;
		public GameObject m_txtName;
		public GameObject m_txtTip;
		public GameObject m_btnGet;
		
		void Start() {
				UIEventListener.Get( m_btnClose ).onClick = OnClose;
				UIEventListener.Get( m_btnGet ).onClick = OnGet;
				SetName();
		}
		
		void Update() {
		}
		
		void SetName() {
				// Copies PlayerData.name once, when Start runs, so later name changes are not
				// shown here.
				m_txtName.GetComponent<UILabel>().text = PlayerData.name;
		}
		
		void OnClose( GameObject obj ) {
				OnReturn();
		}
		
		void OnGet( GameObject obj ) {
		}
		
		void OnReturn() {
				UIManage.instance.ShowWelcome();
		}
}
