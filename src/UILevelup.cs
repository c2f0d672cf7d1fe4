/*
 * Drives an actor level-up dialog: SetActor fills the before/after panels, cost labels and button
 * states for one actor. The Lv button spends in-game currency for one level, and the Full button
 * starts a recharge that sets the actor to its full level. m_actorType, set by SetActor, is the
 * state every handler reads, so SetActor must run before any button is clicked. After a successful
 * upgrade the handlers call SetActor again to redraw the dialog, and closing hands control back to
 * whichever of UIManage or UIPlayManage exists.
 */
using UnityEngine;

public class UILevelup : MonoBehaviour {
	public GameObject m_btnClose;
	public LevelUpPanel m_lvBefore;
	public LevelUpPanel m_lvAfter;
	
	public UILabel m_txtLvCost;
	public UISprite m_lvCostIcon;
	
	public UILabel m_txtFullCost;
	public UISprite m_fullCostIcon;
	
	public GameObject m_fulllv1;
	public GameObject m_fulllv2;
	public GameObject m_lvup1;
	public GameObject m_lvup2;
	public GameObject m_btnLv;
	public GameObject m_btnFull;
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(m_btnClose).onClick = OnClose;
		UIEventListener.Get(m_btnLv).onClick = OnLevelUp;
		UIEventListener.Get(m_btnFull).onClick = OnFulllv;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClose(GameObject obj) {
		OnReturn();
	}
	
	ActorType m_actorType;
	public void SetActor(ActorType type) {
		m_actorType = type;
		m_lvBefore.SetActorInfo(type, true);
		m_lvAfter.SetActorInfo(type, false);
		var saveInfo = PlayerData.m_actorListInfo[(int)type];
		if(saveInfo != null) {
			// Costs come from the attribute row at the actor's current level, so they price the
			// next step up.
			var attribute = ActorData.GetAttributeByTypeAndLv(type, saveInfo.level);
			// A locked actor only gets a notice; buttons and cost labels keep whatever state they
			// had before.
			if(!saveInfo.isUnlock) {
				UIJumpText.instance.ShowJumpText(Localization.Get("unlockDress"));
				return;
			}
			// At top level both buttons are disabled and the full-level markers replace the
			// level-up markers.
			bool istop = PlayerData.IsActorTopLevelByType(type);
			m_btnLv.GetComponent<UIButton>().isEnabled = !istop;
			m_btnFull.GetComponent<UIButton>().isEnabled = !istop;
			m_fulllv1.SetActive(istop);
			m_fulllv2.SetActive(istop);
			m_lvup1.SetActive(!istop);
			m_lvup2.SetActive(!istop);
			
			m_txtLvCost.text = string.Format("{0}", attribute.m_lvCost);
			m_lvCostIcon.spriteName = PlayerData.GetCostIcon(attribute.m_lvType);
			
			// The full-level price is shown after conversion through GetRMBFromCode, and its icon
			// is always the RMB cost icon.
			m_txtFullCost.text = string.Format("{0}", PlayerData.GetRMBFromCode(attribute.m_fullCost));
			m_fullCostIcon.spriteName = PlayerData.GetCostIcon(CostType.Cost_Type_RMB);
		}
	}
	
	void OnLevelUp(GameObject obj) {
		SoundManager.instance.PlayingSound("ok");
		var saveInfo = PlayerData.m_actorListInfo[(int)m_actorType];
		if(saveInfo != null) {
			var attribute = ActorData.GetAttributeByTypeAndLv(m_actorType, saveInfo.level);
			if(!saveInfo.isUnlock) {
				UIJumpText.instance.ShowJumpText(Localization.Get("unlockDress"));
				return;
			}
			if(PlayerData.IsActorTopLevelByType(m_actorType)) {
				var str = string.Format(Localization.Get("LvUPMax"),
					Localization.Get(attribute.m_name));
				UIJumpText.instance.ShowJumpText(str, Color.red);
				return;
			}
			// The cost is taken before anything else changes. On failure the currency type picks
			// the purchase prompt: coins open UIManage.Pay15MB, any other type opens
			// diamondpanel.Pay10MB.
			bool success = PlayerData.TakeCost(attribute.m_lvType, attribute.m_lvCost);
			if(success) {
				if(UIManage.instance) {
				// ShowUpgrade receives the level from before the increment.
				UIManage.instance.ShowUpgrade(true, 0, (int)(attribute.m_type), saveInfo.level,false);
				}
				else if(UIPlayManage.instance) {
				UIPlayManage.instance.ShowUpgrade(true, 0, (int)(attribute.m_type), saveInfo.level,false);
				}
				// Raises the level by exactly one, e.g. 3 becomes 4; SetActor then redraws costs
				// and buttons for the new level.
				int level = saveInfo.level + 1;
				PlayerData.SetActorLevel(m_actorType, level);
				if(UIManage.instance != null) {
					UIManage.instance.UpdateActor();
				}
				SetActor(m_actorType);
			} else {
				if(attribute.m_lvType == CostType.Cost_Type_Coins) {
					UIManage.Pay15MB(false);
				} else {
					diamondpanel.Pay10MB(false);
				}
			}
		}
	}
	void OnFulllv(GameObject obj) {
		SoundManager.instance.PlayingSound("ok");
		var saveInfo = PlayerData.m_actorListInfo[(int)m_actorType];
		if(saveInfo != null) {
			var attribute = ActorData.GetAttributeByTypeAndLv(m_actorType, saveInfo.level);
			if(!saveInfo.isUnlock) {
				UIJumpText.instance.ShowJumpText(Localization.Get("unlockDress"));
				return;
			}
			if(PlayerData.IsActorTopLevelByType(m_actorType)) {
				var str = string.Format(Localization.Get("LvUPMax"),
					Localization.Get(attribute.m_name));
				UIJumpText.instance.ShowJumpText(str, Color.red);
				return;
			}
			// The level changes only in PayActorFullLVRMBCallBack, when the recharge reports back.
			Recharge.instance.CallRecharge(attribute.m_fullCost,
				PayActorFullLVRMBCallBack);
		}
	}
	public bool PayActorFullLVRMBCallBack(string str) {
		ActorSaveData saveInfo = null;
		// The result code, not m_actorType, picks the save slot: 0→0, 1→3, 2→2, 3→1. Any other
		// string returns false and changes nothing.
		if(str == "0") {
			saveInfo = PlayerData.m_actorListInfo[0];
		} else if(str == "1") {
			saveInfo = PlayerData.m_actorListInfo[3];
		} else if(str == "2") {
			saveInfo = PlayerData.m_actorListInfo[2];
		} else if(str == "3") {
			saveInfo = PlayerData.m_actorListInfo[1];
		} else {
			return false;
		}
		if(UIManage.instance) {
			UIManage.instance.ShowUpgrade(true, 0, (int)(saveInfo.actorType), saveInfo.level,true);
		}
		else if(UIPlayManage.instance) {
			UIPlayManage.instance.ShowUpgrade(true, 0, (int)(saveInfo.actorType), saveInfo.level,true);
		}
		// The actor jumps straight to the value from GetActorFullLv, and ShowUpgrade above still
		// received the old level.
		var fullLv = PlayerData.GetActorFullLv(saveInfo.actorType);
		PlayerData.SetActorLevel(saveInfo.actorType, fullLv);
		if(UIManage.instance != null) {
			UIManage.instance.UpdateActor();
		}
		// Redraws the dialog for m_actorType, which can differ from the actor the result code
		// selected.
		SetActor(m_actorType);
		
		return true;
	}
	
	void OnReturn() {
		SoundManager.instance.PlayingSound("ok");
		if(UIManage.instance != null) {
			UIManage.instance.ShowLevelUp(false);
		} else if(UIPlayManage.instance != null) {
			PlayerData.SetCurUseActor(m_actorType);
			GameAttribute.gameAttribute.SetUseActor(m_actorType);
			GameAttribute.gameAttribute.isRelive = true;
		}
	}
}
