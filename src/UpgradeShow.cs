/*
 * Drives the upgrade result popup for an actor, an item or a pet. Each Set method looks up the
 * stats at the old level and at the new one, sets the level change and icon, and fills the info
 * rows with only the stats that rose. It then chooses which buttons to show. OK, close and back
 * all lead to OnReturn, which asks whichever UI manager exists to close the popup and clears every
 * number effect. Only SetActor can show the share button, and it remembers the actor type that
 * OnShare later sends to the share UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeShow : MonoBehaviour {
		
		public GameObject m_btnOk;
		
		public GameObject m_level;
		/// <summary>
		/// Stat rows, each carrying a NumAddPanel; they are filled in order from index 0.
		/// </summary>
		public List<GameObject> m_info;
		public GameObject m_icon;
		
		public UIEventListener m_btnShare;
		public UIEventListener m_btnBack;
		public GameObject m_btnClose;
		
		/// <summary>
		/// Set by SetActor and read by OnShare; item and pet upgrades leave it unchanged.
		/// </summary>
		ActorType m_currActorType;
		
		void Start() {
				UIEventListener.Get( m_btnOk ).onClick = OnOk;
				// The popup opens with only OK showing among the lower buttons. Back is given
				// OnOk, so it also just closes.
				m_btnOk.SetActive( true );
				m_btnBack.gameObject.SetActive( false );
				m_btnShare.gameObject.SetActive(false);
				m_btnBack.onClick = OnOk;
				m_btnShare.onClick = OnShare;
				UIEventListener.Get( m_btnClose ).onClick = OnClose;
		}
		
		/// <summary>
		/// The target level is the stored full level when isFull is set, else level+1. Example:
		/// level 4 without isFull compares the stats at levels 4 and 5 and shows lv4 and lv5.
		/// </summary>
		public void SetActor( ActorType at, int level, bool isFull ) {
				m_currActorType = at;
				ActorAttribute preAttrib = ActorData.GetAttributeByTypeAndLv( at, level );
				int lv = 0;
				if( isFull ) {
						lv = PlayerData.GetActorFullLv(at);
				}
				else {
						lv = level+1;
				}
				ActorAttribute currAttrib = ActorData.GetAttributeByTypeAndLv( at, lv );
				
				// If either level has no attribute data, the level text, icon and rows are left as
				// they were, but the buttons below are still updated.
				if( preAttrib != null && currAttrib != null ) {
						m_level.GetComponent<NumAddPanel>().SetNum( string.Format("lv{0}",level),
						                                           string.Format("lv{0}",lv) );
						m_icon.GetComponent<UISprite>().spriteName = preAttrib.m_icon;
						m_icon.GetComponent<UISprite>().MakePixelPerfect();
						// Actor icons are drawn at 0.75 of pixel-perfect size; item and pet icons
						// are drawn at full size.
						m_icon.transform.localScale = new Vector3( 0.75f, 0.75f, 0.75f );
						List<string> preValues = new List<string>();
						List<string> currValues = new List<string>();
						List<string> titles = new List<string>();
						// A row is added only for a stat that strictly rises. Example: if scoreAdd
						// goes from 10 to 15 and coinAdd is unchanged, there is one row, 10% to
						// 15%, and the other rows stay hidden.
						if( currAttrib.m_scoreAdd > preAttrib.m_scoreAdd ) {
								preValues.Add( string.Format("{0}%",preAttrib.m_scoreAdd) );
								currValues.Add( string.Format("{0}%",currAttrib.m_scoreAdd) );
								titles.Add(  string.Format("{0}:",Localization.Get("scoreAdd")) );
						}
						if( currAttrib.m_coinAdd > preAttrib.m_coinAdd ) {
								preValues.Add( string.Format("{0}%",preAttrib.m_coinAdd) );
								currValues.Add(  string.Format("{0}%",currAttrib.m_coinAdd) );
								titles.Add(  string.Format("{0}:",Localization.Get("coinAdd")) );
						}
						// Hides the first three rows, so m_info must hold at least three entries.
						for( int i = 0; i < 3; i++ ) {
								m_info[i].SetActive( false );
						}
						// titles, preValues and currValues are filled together, so index i matches across
						// all three lists.
						for( int i = 0; i < titles.Count; i++ ) {
								m_info[i].SetActive(true);
								m_info[i].GetComponent<NumAddPanel>().SetTitle(titles[i]);
								m_info[i].GetComponent<NumAddPanel>().SetNum( preValues[i], currValues[i]);
						}
						m_level.GetComponent<NumAddPanel>().StartEffect();
				}
				
				// If PlayerData.IsActorTopLevelByType reports false for lv+1, OK and close are
				// shown. Otherwise OK is replaced by back and share, with close kept.
				if( !PlayerData.IsActorTopLevelByType(at,lv+1) ) {
						m_btnOk.SetActive( true );
						m_btnClose.SetActive( true );
						m_btnBack.gameObject.SetActive(false);
						m_btnShare.gameObject.SetActive(false);
				}
				else {
						m_btnOk.SetActive( false );
						m_btnClose.SetActive( true );
						m_btnBack.gameObject.SetActive(true);
						m_btnShare.gameObject.SetActive(true);
				}
		}
		
		/// <summary>
		/// Same flow as SetActor, but up to three rows come from the item's three property slots.
		/// The buttons always end in the OK and close state.
		/// </summary>
		public void SetItem( ItemType it, int level, bool isFull ) {
				ItemInfo preAttrib = ItemData.GetItemInfoByTypeAndLv( it, level );
				int lv = 0;
				if( isFull ) {
						lv = PlayerData.GetItemFullLv(it);
				}
				else {
						lv = level+1;
				}
				ItemInfo currAttrib = ItemData.GetItemInfoByTypeAndLv( it, lv );
				
				if( preAttrib != null && currAttrib != null ) {
						m_level.GetComponent<NumAddPanel>().SetNum( string.Format("lv{0}",level),
						                                           string.Format("lv{0}",lv) );
						
						List<string> preValues = new List<string>();
						List<string> currValues = new List<string>();
						List<string> titles = new List<string>();
						m_icon.GetComponent<UISprite>().spriteName = preAttrib.m_icon;
						m_icon.GetComponent<UISprite>().MakePixelPerfect();
						m_icon.transform.localScale = Vector3.one;
						if( currAttrib.m_properyValue1 > preAttrib.m_properyValue1 ) {
								preValues.Add( string.Format("{0}%",preAttrib.m_properyValue1) );
								currValues.Add( string.Format("{0}%",currAttrib.m_properyValue1) );
								// The row title is the localized text for the key in
								// ItemData.strPropertyTitle at the index of the old level's
								// property type.
								titles.Add(  string.Format("{0}:",Localization.Get(ItemData.strPropertyTitle[(int)preAttrib.m_propery1])) );
						}
						if( currAttrib.m_properyValue2 > preAttrib.m_properyValue2 ) {
								preValues.Add( string.Format("{0}%",preAttrib.m_properyValue2) );
								currValues.Add(  string.Format("{0}%",currAttrib.m_properyValue2) );
								titles.Add(  string.Format("{0}:",Localization.Get(ItemData.strPropertyTitle[(int)preAttrib.m_propery2])) );
						}
						if( currAttrib.m_properyValue3 > preAttrib.m_properyValue3 ) {
								preValues.Add( string.Format("{0}%",preAttrib.m_properyValue3) );
								currValues.Add( string.Format("{0}%",currAttrib.m_properyValue3) );
								titles.Add(  string.Format("{0}:",Localization.Get(ItemData.strPropertyTitle[(int)preAttrib.m_propery3])) );
						}
						for( int i = 0; i < 3; i++ ) {
								m_info[i].SetActive( false );
						}
						for( int i = 0; i < titles.Count; i++ ) {
								m_info[i].SetActive(true);
								m_info[i].GetComponent<NumAddPanel>().SetTitle(titles[i]);
								m_info[i].GetComponent<NumAddPanel>().SetNum( preValues[i], currValues[i]);
						}
						m_level.GetComponent<NumAddPanel>().StartEffect();
				}
				
				m_btnOk.SetActive( true );
				m_btnClose.SetActive( true );
				m_btnBack.gameObject.SetActive(false);
				m_btnShare.gameObject.SetActive(false);
		}
		
		/// <summary>
		/// Pets can add up to seven rows, but m_info holds three, so only the first three rising
		/// stats are shown.
		/// </summary>
		public void SetSprite( PetType pt, int level, bool isFull ) {
				// Same lookup as SetActor. Stats are checked in the order coinAdd, scoreAdd,
				// magTimeAdd, bootTimeAdd, flyRange, crazyTimeAdd, stealthTimeAdd, so the earliest
				// rising stats take the available rows.
				PetInfo preAttrib = PetData.GetPetInfoByTypeAndLv( pt, level );
				int lv = 0;
				if( isFull ) {
						lv = PlayerData.GetPetFullLv(pt);
				}
				else {
						lv = level+1;
				}
				PetInfo currAttrib = PetData.GetPetInfoByTypeAndLv( pt, lv );
				
				if( preAttrib != null && currAttrib != null ) {
						m_level.GetComponent<NumAddPanel>().SetNum( string.Format("lv{0}",level),
						                                           string.Format("lv{0}",lv) );
						m_icon.GetComponent<UISprite>().spriteName = preAttrib.m_icon;
						m_icon.GetComponent<UISprite>().MakePixelPerfect();
						m_icon.transform.localScale = Vector3.one;
						List<string> preValues = new List<string>();
						List<string> currValues = new List<string>();
						List<string> titles = new List<string>();
						if( currAttrib.m_coinAdd > preAttrib.m_coinAdd ) {
								preValues.Add( string.Format("{0}%",preAttrib.m_coinAdd) );
								currValues.Add(  string.Format("{0}%",currAttrib.m_coinAdd) );
								titles.Add(  string.Format("{0}:",Localization.Get("coinper1")) );
						}
						if( currAttrib.m_scoreAdd > preAttrib.m_scoreAdd ) {
								preValues.Add( string.Format("{0}%",preAttrib.m_scoreAdd) );
								currValues.Add(  string.Format("{0}%",currAttrib.m_scoreAdd) );
								titles.Add(  string.Format("{0}:",Localization.Get("scoreper1")) );
						}
						if( currAttrib.m_magTimeAdd > preAttrib.m_magTimeAdd ) {
								preValues.Add( string.Format("{0}%",preAttrib.m_magTimeAdd) );
								currValues.Add(  string.Format("{0}%",currAttrib.m_magTimeAdd) );
								titles.Add(  string.Format("{0}:",Localization.Get("magnettime1")) );
						}
						if( currAttrib.m_bootTimeAdd > preAttrib.m_bootTimeAdd ) {
								preValues.Add( string.Format("{0}%",preAttrib.m_bootTimeAdd) );
								currValues.Add(  string.Format("{0}%",currAttrib.m_bootTimeAdd) );
								titles.Add(  string.Format("{0}:",Localization.Get("boottime1")) );
						}
						if( currAttrib.m_flyRange > preAttrib.m_flyRange ) {
								preValues.Add( string.Format("{0}%",preAttrib.m_flyRange) );
								currValues.Add( string.Format("{0}%",currAttrib.m_flyRange) );
								titles.Add(  string.Format("{0}:",Localization.Get("flyrange1")) );
						}
						if( currAttrib.m_crazyTimeAdd > preAttrib.m_crazyTimeAdd ) {
								preValues.Add( string.Format("{0}%",preAttrib.m_crazyTimeAdd) );
								currValues.Add( string.Format("{0}%",currAttrib.m_crazyTimeAdd) );
								titles.Add(  string.Format("{0}:",Localization.Get("crazytime1")) );
						}
						if( currAttrib.m_stealthTimeAdd > preAttrib.m_stealthTimeAdd ) {
								preValues.Add( string.Format("{0}%",preAttrib.m_stealthTimeAdd) );
								currValues.Add( string.Format("{0}%",currAttrib.m_stealthTimeAdd) );
								titles.Add(  string.Format("{0}:",Localization.Get("stealthtime1")) );
						}
						for( int i = 0; i < 3; i++ ) {
								m_info[i].SetActive( false );
						}
						for( int i = 0; i < titles.Count && i < m_info.Count; i++ ) {
								m_info[i].SetActive(true);
								m_info[i].GetComponent<NumAddPanel>().SetTitle(titles[i]);
								m_info[i].GetComponent<NumAddPanel>().SetNum( preValues[i], currValues[i]);
						}
						m_level.GetComponent<NumAddPanel>().StartEffect();
				}
				
				m_btnOk.SetActive( true );
				m_btnClose.SetActive( true );
				m_btnBack.gameObject.SetActive(false);
				m_btnShare.gameObject.SetActive(false);
		}
		
		void OnOk( GameObject obj ) {
				OnReturn();
		}
		
		void OnClose( GameObject obj ) {
				OnReturn();
		}
		
		void OnShare (GameObject obj)
		{
			// OnReturn runs first. The share UI on UIManage, or failing that on UIPlayManage, then
			// receives the stored actor type as an int.
			OnReturn();			
			if(UIManage.instance != null)
			{
				UIManage.instance.m_shareUI.SetInfo((int)m_currActorType,null);	
			}
			else if(UIPlayManage.instance != null) 
			{
				UIPlayManage.instance.m_shareUI.SetInfo((int)m_currActorType,null);	
			}	
		}
		
		
		void OnReturn() {
				// Calls ShowUpgrade with false, -1 and zeros on whichever manager exists, checking
				// UIManage first.
				if( UIManage.instance ) {
						UIManage.instance.ShowUpgrade( false, -1, 0, 0, false );
				}
				else if( UIPlayManage.instance ) {
						UIPlayManage.instance.ShowUpgrade( false, -1, 0 ,0, false );
				}
				// Clears the number effects on the level panel and on every row, including rows
				// that were hidden this time.
				m_level.GetComponent<NumAddPanel>().ClearEffect();
				foreach( GameObject go in m_info ) {
						go.GetComponent<NumAddPanel>().ClearEffect();
				}
		}
}
