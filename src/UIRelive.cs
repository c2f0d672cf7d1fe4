/*
 * Fills the relive panel and, when it is closed, pays out the run's rewards. SetUseActorDisplay
 * lists the current actor first and the other three after it. It then either shows the next
 * distance reward or, in all-PK games, posts the score and waits for SetMatchScore. OnClose
 * rebuilds the reward list from collected treasure boxes and passed distance milestones, saves
 * every item, then opens the treasure-box panel if there is anything, or the result panel
 * otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

using Umeng;

public class UIRelive : MonoBehaviour {

	public const int TreasureBoxID = 38;
	public GameObject m_txtCoins;
	public GameObject m_txtDiamond;
	public GameObject m_btnClose;

	public UISprite m_imgItemIcon = null;
	public UISprite m_imgMItemIcon = null;
	public UILabel m_txtMeter = null;
	public UILabel m_txtCurScore = null;
	public UILabel m_txtItemFunc = null;

	public UILabel m_txtFirstScore = null;
	public UILabel m_txtNeedScore = null;
	public UILabel m_txtRiseTo = null;
	public UILabel m_txtItemNum = null;

	public GameObject m_objReward = null;
	public GameObject m_objMatch = null;
	public GameObject m_objChampion = null;

	public List<GameObject> m_ActorRelayList = new List<GameObject>();

	/// <summary>
	/// Counts every drop and reward added, including ones merged into an existing entry.
	/// </summary>
	public int m_treasureBoxNum;

	private List<ItemRecord> m_treasureItemList = new List<ItemRecord>();

	// Use this for initialization
	void Start () {

		UIEventListener.Get(m_btnClose).onClick = OnClose;
	}

	public void SetUseActorDisplay()
	{
		int num = 0;
		// The first slot gets the current actor, and the loop fills the next slots with the other
		// three in index order. When the current actor is 2, the slots show 2, 0, 1, 3. The list
		// needs at least four entries.
		ActorRelayPanel panel = m_ActorRelayList[num++].GetComponent<ActorRelayPanel>();
		panel.SetTimeUse(PlayerData.m_curDeathNum, PlayerData.m_useActorList[(int)PlayerData.m_curUseActor]);
		for(int i = 0; i < 4; i++){
			if(i == (int)PlayerData.m_curUseActor){
				continue;
			}
			panel = m_ActorRelayList[num].GetComponent<ActorRelayPanel>();
			panel.SetTimeUse(PlayerData.m_curDeathNum, PlayerData.m_useActorList[i]);
			num++;
		}

		if(PlayerData.m_selectGame != GameType.Game_Type_AllPk){
			m_objReward.SetActive(true);
			m_objMatch.SetActive(false);
			m_objChampion.SetActive(false);

			int dist = (int)GameAttribute.gameAttribute.distance;
			RangeInfo info = RangeData.GetRangeInfoByRange(dist);
			m_txtItemFunc.text = string.Empty;
			if(info != null){
				ItemInfo item = ItemData.GetItemInfoByID(info.m_itemid);
				if(item != null){
					m_imgItemIcon.spriteName = item.m_icon;
					m_imgMItemIcon.spriteName = item.m_icon;
					// Metres still needed for the next reward: at 730 m with a range of 1000, dif
					// is 270.
					int dif = info.m_range - dist;
					m_txtItemNum.text = string.Format("×{0}", info.m_num);
					m_txtMeter.text = string.Format(Localization.Get("distanceGet"), dif);
					m_txtItemFunc.text = string.Format(Localization.Get(item.m_tip), item.m_properyValue1);
				}
			}

		}else{
			int ourbest = (int)GameAttribute.gameAttribute.m_scoreAdd.AllAdd();
			// The reply arrives later through SetMatchScore, which fills the match panels.
			NetworkManger.PostScore(ourbest, PlayerData.m_gameIndex, new NetworkManger.OnScoreFeedback(SetMatchScore));
		}

		m_txtCurScore.text = Localization.Get("lastDistance") + string.Format("{0}", Mathf.FloorToInt(GameAttribute.gameAttribute.m_scoreAdd.AllAdd()));

		
	}

	private void SetMatchScore(int firstscore, int rank, int lastrank)
	{
		m_objReward.SetActive(false);
		m_txtFirstScore.text = string.Format("{0}",firstscore);
		// A positive rank shows how far the player is from the next place. Zero shows the champion
		// panel instead.
		if(rank > 0){
			m_objChampion.SetActive(false);
			m_objMatch.SetActive(true);
			m_txtNeedScore.text = string.Format(Localization.Get("addscore"), lastrank);
			m_txtRiseTo.text = string.Format(Localization.Get("updateto"), rank);
		}else{
			m_objChampion.SetActive(true);
			m_objMatch.SetActive(false);
		}

		int ourbest = (int)GameAttribute.gameAttribute.m_scoreAdd.AllAdd();
		if(PlayerData.m_gameIndex == 0){
			if(ourbest > PlayerData.hsocre0){
				PlayerData.hsocre0 = ourbest;
			}
			// Stored one higher than received: rank 0 is saved as 1.
			PlayerData.m_ranknum0 = rank + 1;
		}else if(PlayerData.m_gameIndex == 1){
			if(ourbest > PlayerData.hsocre1){
				PlayerData.hsocre1 = ourbest;
			}
			PlayerData.m_ranknum1 = rank + 1;
		}
	}

	public void SetReliveCoins(int coins)
	{
		m_txtCoins.GetComponent<UILabel>().text = string.Format("{0}", coins);
	}
	
	public void SetReliveDiamond(int diamond)
	{
		m_txtDiamond.GetComponent<UILabel>().text = string.Format("{0}", diamond);
	}

	void OnClose(GameObject obj)
	{
		if(m_btnClose == obj){
			SoundManager.instance.PlayingSound("ok");
			// The order matters: GetTreasureItem saves whatever list SetTreasureItem has just
			// built.
			SetTreasureItem();
			GetTreasureItem();
			if(m_treasureItemList.Count > 0){
				for(int i = 0; i < m_treasureItemList.Count; i++){
					UIPlayManage.instance.m_openTBox.AddItem(m_treasureItemList[i].m_id, m_treasureItemList[i].m_num);
				}
				UIPlayManage.instance.ShowOpenTBox(true);
			}else{
				UIPlayManage.instance.ShowReuslt(true);
			}
		}
	}

	/// <summary>
	/// Merges by id by adding into the first record stored for that id, so that passed object is
	/// changed in place. Id 5 ×2 followed by id 5 ×3 leaves one entry ×5.
	/// </summary>
	public void AddTreasureItemToList(ItemRecord item)
	{
		for(int i = 0; i < m_treasureItemList.Count; i++){
			if(m_treasureItemList[i].m_id == item.m_id){
				m_treasureItemList[i].m_num += item.m_num;
				return;
			}
		}
		m_treasureItemList.Add(item);
	}

	public void SetTreasureItem()
	{
		// Cleared first so repeated calls don't pile up rewards.
		m_treasureBoxNum = 0;
		m_treasureItemList.Clear();
		// Each collected box rolls every drop entry of item TreasureBoxID once; an entry that
		// yields null adds nothing.
		for(int k = 0; k < GameAttribute.gameAttribute.treasureNum; k++){
			ItemInfo itemTBox = ItemData.GetItemInfoByID(TreasureBoxID);
			if(itemTBox != null){
				for(int i = 0; i < itemTBox.m_dropItem.Length; i++){
					ItemRecord drop = DropData.GetDropItem(itemTBox.m_dropItem[i]);
					if(drop != null){
						m_treasureBoxNum ++;
						AddTreasureItemToList(drop);
					}
				}
			}
		}
		
		// Adds every distance reward from 0 up to the run's distance, skipping ids ItemData
		// doesn't know.
		List<RangeInfo> rangeReward = RangeData.GetRangeRewardsByRange(0, (int)GameAttribute.gameAttribute.distance);
		for(int i = 0; i < rangeReward.Count; i++){
			ItemInfo item = ItemData.GetItemInfoByID(rangeReward[i].m_itemid);
			if(item != null){
				ItemRecord reward = new ItemRecord(rangeReward[i].m_itemid, rangeReward[i].m_num);
				if(reward != null){
					m_treasureBoxNum ++;
					AddTreasureItemToList(reward);
				}
			}
		}
	}

	/// <summary>
	/// Saves each entry once per call, so calling it twice saves the list twice.
	/// </summary>
	public void GetTreasureItem()
	{
		for(int i = 0; i < m_treasureItemList.Count; i++){
			ItemData.AddItemToSaves(m_treasureItemList[i]);
		}
	}
}
