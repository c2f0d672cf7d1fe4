/*
 * Runs the shop screen, which has two tabs: items and sprites, each with a content panel and a tab
 * button. Start logs the page start to Umeng analytics, wires the close and tab buttons, and opens
 * the item tab; OnDestroy ends the same analytics page. Switching tabs reinitializes that panel's
 * contents before showing it, hides the other panel, and swaps the tab buttons' toggle states and
 * sprite depths. Closing plays the back sound and returns to player selection.
 */
using UnityEngine;

public class UIShop : MonoBehaviour {
		
		public GameObject m_btnItem;
		public GameObject m_pressItem;
		public GameObject m_btnSprite;
		public GameObject m_pressSprite;
		public GameObject m_Item;
		public GameObject m_Sprite;
		
		public GameObject m_btnClose;
		
		void Start() {
				Umeng.Analytics.PageBegin("Shop");
				UIEventListener.Get( m_btnClose ).onClick = OnClose;
				UIEventListener.Get( m_btnItem ).onClick = OnClickItem;
				UIEventListener.Get( m_btnSprite ).onClick = OnClickSprite;
				ShowItem();
		}
		
		void OnDestroy() {
			Umeng.Analytics.PageEnd("Shop");
		}
		
		void Update() {
		}
		
		void OnClose( GameObject obj ) {
				if( obj == m_btnClose ) {
						OnReturn();
				}
		}
		
		void OnClickItem( GameObject obj ) {
				if( m_btnItem == obj ) {
						SoundManager.instance.PlayingSound("ok");
						ShowItem();
				}
		}
		
		void OnClickSprite( GameObject obj ) {
				if( obj == m_btnSprite ) {
						SoundManager.instance.PlayingSound("ok");
						ShowSprite();
				}
		}
		
		public void ShowItem() {
				m_Item.GetComponent<UIItem>().InitItem();
				m_Item.SetActive( true );
				m_Sprite.SetActive( false );
				// The active tab's button gets toggle false and depth 4, with its pressed sprite
				// at depth 0. The other button drops to depth 0 and its pressed sprite goes to 1,
				// so the selected look sits on top. ShowSprite mirrors these values for the other
				// tab.
				m_btnItem.GetComponent<UIToggle>().value = false;
				this.m_btnSprite.GetComponent<UIToggle>().value = true;
				m_btnItem.GetComponent<UISprite>().depth = 4;
				m_pressItem.GetComponent<UISprite>().depth = 0;
				m_btnSprite.GetComponent<UISprite>().depth = 0;
				m_pressSprite.GetComponent<UISprite>().depth = 1;
		}
		
		public void ShowSprite() {
				m_Sprite.GetComponent<UISelectSprite>().InitSprite();
				m_Sprite.SetActive( true );
				m_Item.SetActive( false );
				m_btnSprite.GetComponent<UIToggle>().value = false;
				this.m_btnItem.GetComponent<UIToggle>().value = true;
				m_btnSprite.GetComponent<UISprite>().depth = 4;
				m_pressSprite.GetComponent<UISprite>().depth = 0;
				m_pressItem.GetComponent<UISprite>().depth = 1;
				m_btnItem.GetComponent<UISprite>().depth = 0;
		}
		
		/// <summary>
		/// Reinitializes a panel's contents without changing which tab is shown.
		/// </summary>
		public void UpdateSprite() {
				m_Sprite.GetComponent<UISelectSprite>().InitSprite();
		}
		
		public void UpdateItem() {
				m_Item.GetComponent<UIItem>().InitItem();
		}
		
		void OnReturn() {
				SoundManager.instance.PlayingSound("back");
				UIManage.instance.ShowSelectPlayer();
		}
}
