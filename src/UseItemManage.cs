/*
 * Counts down timed item effects and mirrors each one in a fixed on-screen slot. Each UseRecord
 * holds an item type with its remaining and total seconds. Record i is drawn in slot i of
 * m_auxList, so removing a record moves later ones up a slot. AddUseItem starts or restarts a
 * timer from the item's level data, RemoveUseItem ends one early, and Update ticks them while the
 * game is not paused. The component stores itself in the static instance and survives scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

//自然消失类道具的使用管理器
public class UseRecord {
		public float m_curNum;
		public ItemType m_type = ItemType.Item_Type_Max;
		public float m_maxNum = 1.0f;
}

public class UseItemManage : MonoBehaviour {
		public List<GameObject> m_auxList = new List<GameObject>();
		public List<UseRecord> m_record1 = new List<UseRecord>();
	
		public static UseItemManage instance = null;
	
		void Awake() {
				instance = this;
				DontDestroyOnLoad(this);
		}

		void Start() {

		}

		void Update() {
				//暂停后不计时
				if( GameAttribute.gameAttribute.IsPause() ) {
						return;
				}
		
				int i = 0;
				for( i = 0; i < m_record1.Count; i++ ) {
						if( m_record1[i].m_curNum>0.0f ) { //还可以继续使用
								m_record1[i].m_curNum -= Time.deltaTime;
								if( m_auxList[i]!=null ) {
										if( m_record1[i].m_type == ItemType.Item_Type_MagnetRange ) {
												m_auxList[i].GetComponent<Useitem>().SetUseIcon( "icon_item_magnet" );
										}
										if( m_record1[i].m_type == ItemType.Item_Type_Double ) {
												m_auxList[i].GetComponent<Useitem>().SetUseIcon( "icon_item_double" );
										}
										if( m_record1[i].m_type == ItemType.Item_Type_Crazy ) {
												m_auxList[i].GetComponent<Useitem>().SetUseIcon( "icon_item_stealth" );
										}
										if( m_record1[i].m_type == ItemType.Item_Type_Shield ) {
												m_auxList[i].GetComponent<Useitem>().SetUseIcon( "icon_item_shield" );
										}
										// The slider shows the fraction of time left: 2.5 of 10
										// seconds gives 0.25.
										m_auxList[i].GetComponent<Useitem>().SetSliderValue( m_record1[i].m_curNum/m_record1[i].m_maxNum );
										m_auxList[i].SetActive( true );
								}
						}
						else { //不再使用
								if( m_auxList[i]!= null ) {
										m_auxList[i].GetComponent<Useitem>().SetSliderValue( 0.0f );
										m_auxList[i].SetActive( false );
								}
								m_record1[i].m_curNum = 0.0f;
								// At most one expired record is removed per frame, and the loop
								// stops there. The records that moved up are drawn in their new
								// slots on the next frame.
								m_record1.RemoveAt( i );
								break;
						}
				}
				// Hides every slot from i up to index 3, so m_auxList needs four entries. Example:
				// with two live records and no expiry, i ends at 2 and slots 2 and 3 are hidden.
				for( ; i<4; i++ ) {
						m_auxList[i].SetActive( false );
				}
		}
	
		//移除正在使用中的道具
		public void  RemoveUseItem( ItemType it ) {
				for( int i = 0; i < m_record1.Count; i++ ) {
						if( it == m_record1[i].m_type ) {
								m_record1[i].m_curNum = 0.0f;
								m_record1.Remove( m_record1[i] );
								break;
						}
				}
		}
	
		public void AddUseItem( ItemType it ) {
				ItemInfo info = null;
				// The magnet's timer runs for the magnet's time at its level.
				ItemType saved = it == ItemType.Item_Type_MagnetRange ? ItemType.Item_Type_Magnet : it;
				if( (int)saved >= PlayerData.m_itemListInfo.Length ) { //没有保存，那么取默认的值
						info = ItemData.GetItemInfoByType( saved );
				}
				else {
						ItemSaveData saveInfo = PlayerData.m_itemListInfo[(int)saved];
						info = ItemData.GetItemInfoByTypeAndLv( saved, saveInfo.level );
				}
				if( info != null ) {
						for( int i = 0; i < m_record1.Count; i++ ) {
								// Adding a type that is already running restarts its timer and
								// moves it to the last slot.
								if( m_record1[i].m_type == it ) {
										m_record1.RemoveAt( i );
										break;
								}
						}
						// The duration comes from the first property value; when isNewGuideLines
						// is set, Crazy and MagnetRange items get a fixed 5 seconds instead. The
						// slider starts full because the maximum equals the starting value.
						float time = info.m_properyValue1;
						if(GameAttribute.gameAttribute.isNewGuideLines){
								if(it == ItemType.Item_Type_Crazy || it == ItemType.Item_Type_MagnetRange)
										time = 5.0f;
						}

						UseRecord ur = new UseRecord();
						ur.m_curNum = time;
						ur.m_maxNum = time;
						ur.m_type = it;
						m_record1.Add( ur );
				}
		}
}
