/*
 * Upgrade dialog shared by items and pets. SetItem or SetPet picks the target, fills the current
 * and next level panels and prices, and disables both buttons at top level. Level-up pays the
 * current level's cost for one level; the full button pays diamonds to jump to the top level.
 * After a successful payment it shows the upgrade display, saves the new level and redraws itself.
 * It then refreshes whichever screen manager exists, UIManage first, then UIPlayManage. A failed
 * payment opens a purchase offer.
 */
using UnityEngine;

/// <summary>
/// 物品升级界面
/// </summary>
public class UIItemLvUp : MonoBehaviour {

	// 返回按键对象
	public GameObject m_btnClose;

	// 现阶物品面板控件
	public ItemLvUpPanel m_lvBefore;
	// 下阶物品面板控件
	public ItemLvUpPanel m_lvAfter;
	// 升级消耗文本
	public UILabel m_txtLvCost;
	// 升级消耗图标
	public UISprite m_lvCostIcon;
	// 满级消耗文本
	public UILabel m_txtFullCost;
	// 满级消耗图标
	public UISprite m_fullCostIcon;
	
	public GameObject m_full1;
	public GameObject m_full2;
	public GameObject m_lv1;
	public GameObject m_lv2;
	
	// 升级按键
	public GameObject m_btnLv;
	// 满级按键
	public GameObject m_btnFull;
	
	ItemType m_itemType;
    PetType m_petType;
    
    /// <summary>
    /// Set by the last SetItem or SetPet call; the button handlers use it to choose the item or pet
    /// routine, so one of those must run before the buttons are used.
    /// </summary>
    bool isItem = false;

	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(m_btnClose).onClick = OnClose;
		UIEventListener.Get(m_btnLv).onClick = OnLevelUp;
		UIEventListener.Get(m_btnFull).onClick = OnFulllv;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// 关闭界面
	/// </summary>
	void OnClose(GameObject obj)
	{
		OnReturn();
	}
	
	void OnReturn()
	{
		// Closes through UIManage when it exists, otherwise through UIPlayManage.
		SoundManager.instance.PlayingSound("back");
		if(UIManage.instance)
		{
			UIManage.instance.ShowItemLvUp(false,true,0);
		}
		else if(UIPlayManage.instance)
		{
			UIPlayManage.instance.ShowItemLvUp(false,true,0);
		}
	}
	
	/// <summary>
	/// 升级
	/// </summary>
	void OnLevelUp(GameObject obj)
	{
		// The confirm sound plays even when the payment that follows fails.
		SoundManager.instance.PlayingSound("ok");
		if(isItem)
		{
			ItemLvUp();
		}
		else
		{
			PetLvUp();
		}
	}
	
	/// <summary>
	/// 满级
	/// </summary>
	void OnFulllv(GameObject obj)
	{
		SoundManager.instance.PlayingSound("ok");
		if(isItem)
		{
			ItemFullUp();
		}
		else
		{
			PetFullUp();
		}
	}
    
    public void SetItem(ItemType type)
    {
        // The first panel shows the current level and the second the next. Buttons and level
        // markers follow IsItemTopLevelByType. The full price icon is always diamonds, matching
        // what ItemFullUp charges. With no save entry or level data, only the panels change.
        m_itemType = type;
        isItem = true;
		m_lvBefore.SetItem(m_itemType, true);
        m_lvAfter.SetItem(m_itemType, false);

		ItemSaveData nItemInfo = PlayerData.m_itemListInfo[(int)type];
		if(nItemInfo != null)
		{
			ItemInfo info = ItemData.GetItemInfoByTypeAndLv(type, nItemInfo.level);
			if(info != null)
			{
				bool isFull = PlayerData.IsItemTopLevelByType(type);

				m_btnLv.GetComponent<UIButton>().isEnabled = !isFull;
				m_btnFull.GetComponent<UIButton>().isEnabled = !isFull;
				
				m_full1.SetActive(isFull);
				m_full2.SetActive(isFull);
				m_lv1.SetActive(!isFull);
				m_lv2.SetActive(!isFull);
				
				m_txtLvCost.text = string.Format("{0}",info.m_lvCost);
				m_lvCostIcon.spriteName = PlayerData.GetCostIcon(info.m_lvType);
				
				m_txtFullCost.text = string.Format("{0}",info.m_fullCost);
				m_fullCostIcon.spriteName = PlayerData.GetCostIcon(CostType.Cost_Type_Diamond);
			}
		}
    }
    
    public void SetPet(PetType type)
    {
        // Same layout as SetItem, driven by pet save data, PetData and IsPetTopLevelByType.
        m_petType = type;
        isItem = false;
		m_lvBefore.SetSprite(m_petType, true);
        m_lvAfter.SetSprite(m_petType, false);

		PetSaveData nInfo = PlayerData.m_petListInfo[(int)type];
		if(nInfo != null)
		{
			PetInfo info = PetData.GetPetInfoByTypeAndLv(type, nInfo.level);
			if(info != null)
			{
				bool isFull = PlayerData.IsPetTopLevelByType(type);
				
				m_btnLv.GetComponent<UIButton>().isEnabled = !isFull;
				m_btnFull.GetComponent<UIButton>().isEnabled = !isFull;
				
				m_full1.SetActive(isFull);
				m_full2.SetActive(isFull);
				m_lv1.SetActive(!isFull);
				m_lv2.SetActive(!isFull);
				
				m_txtLvCost.text = string.Format("{0}",info.m_lvCost);
				m_lvCostIcon.spriteName = PlayerData.GetCostIcon(info.m_lvType);
				
				m_txtFullCost.text = string.Format("{0}",info.m_fullCost);
				m_fullCostIcon.spriteName = PlayerData.GetCostIcon(CostType.Cost_Type_Diamond);
			}
		}
    }

	/// <summary>
	/// 物品升级
	/// </summary>
	void ItemLvUp()
	{
		// Charges the current level's cost in its own currency. On success, ShowUpgrade gets 1 and
		// the level read before the raise. The level then goes up by one, for example 3 to 4. On
		// failure, a gold cost opens the gold offer and any other cost opens the diamond offer.
		ItemSaveData nItemInfo = PlayerData.m_itemListInfo[(int)m_itemType];
		if(nItemInfo != null)
		{
			ItemInfo info = ItemData.GetItemInfoByTypeAndLv(m_itemType, nItemInfo.level);
			if(info != null)
			{
				bool ok = PlayerData.TakeCost(info.m_lvType,info.m_lvCost);
				if(ok)
				{
					if(UIManage.instance)
					{
						UIManage.instance.ShowUpgrade(true,1,(int)info.m_type,nItemInfo.level,false);
					}
					else if(UIPlayManage.instance)
					{
						UIPlayManage.instance.ShowUpgrade(true,1,(int)info.m_type,nItemInfo.level,false);
					}
					// The raise comes after ShowUpgrade and before SetItem, so the dialog redraws
					// with level 4's prices.
					PlayerData.SetItemLevel(m_itemType, nItemInfo.level + 1);
					SetItem(m_itemType);
					if(UIManage.instance)
					{
						UIManage.instance.UpdateItem();
						UIManage.instance.UpdateAssets();
					}
					else if(UIPlayManage.instance)
					{
						UIPlayManage.instance.UpdateAsset();
						UIPlayManage.instance.UpdateItem();
					}
				}
				else
				{
					if(info.m_lvType == CostType.Cost_Type_Gold)
					{
						UIManage.Pay15MB(false);
					}
					else
					{
						diamondpanel.Pay10MB(false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// 物品满级
	/// </summary>
	void ItemFullUp()
	{
		// Always charges diamonds and sets the level straight to PlayerData.GetItemFullLv. On
		// failure it opens the diamond offer whatever the level's own currency.
		ItemSaveData nItemInfo = PlayerData.m_itemListInfo[(int)m_itemType];
		if(nItemInfo != null)
		{
			ItemInfo info = ItemData.GetItemInfoByTypeAndLv(m_itemType, nItemInfo.level);
			if(info != null)
			{
				bool ok = PlayerData.TakeCost(CostType.Cost_Type_Diamond,info.m_fullCost);
				
				if(ok)
				{
					if(UIManage.instance)
					{
						UIManage.instance.ShowUpgrade(true,1,(int)info.m_type,nItemInfo.level,true);
					}
					else if(UIPlayManage.instance)
					{
						UIPlayManage.instance.ShowUpgrade(true,1,(int)info.m_type,nItemInfo.level,true);
					}
					int nFullLv = PlayerData.GetItemFullLv(m_itemType);
					PlayerData.SetItemLevel(m_itemType, nFullLv);
					SetItem(m_itemType);
					if(UIManage.instance)
					{
						UIManage.instance.UpdateItem();
						UIManage.instance.UpdateAssets();
					}
					else if(UIPlayManage.instance)
					{
						UIPlayManage.instance.UpdateAsset();
						UIPlayManage.instance.UpdateItem();
					}
				}
				else
				{
					diamondpanel.Pay10MB(false);
				}
			}
		}
	}
	
	/// <summary>
	/// 宠物升级
	/// </summary>
	void PetLvUp()
	{
		// Pet counterpart of ItemLvUp: ShowUpgrade gets 2, and under UIPlayManage only the asset
		// display is refreshed.
		PetSaveData nPetInfo = PlayerData.m_petListInfo[(int)m_petType];;
		if(nPetInfo != null)
		{
			PetInfo info =  PetData.GetPetInfoByTypeAndLv(m_petType, nPetInfo.level);
			if(info != null)
			{
				bool ok = PlayerData.TakeCost(info.m_lvType,info.m_lvCost);
				if(ok)
				{
					if(UIManage.instance)
					{
						UIManage.instance.ShowUpgrade(true,2,(int)info.m_type,nPetInfo.level,false);
					}
					else if(UIPlayManage.instance)
					{
						UIPlayManage.instance.ShowUpgrade(true,2,(int)info.m_type,nPetInfo.level,false);
					}
					PlayerData.SetPetLevel(m_petType,nPetInfo.level + 1);
					SetPet(m_petType);
					if(UIManage.instance)
					{
						UIManage.instance.UpdateSprite();
						UIManage.instance.UpdateAssets();
					}
					else if(UIPlayManage.instance)
					{
						UIPlayManage.instance.UpdateAsset();
					}
				}
				else
				{
					if(info.m_lvType == CostType.Cost_Type_Gold)
					{
						UIManage.Pay15MB(false);
					}
					else
					{
						 diamondpanel.Pay10MB(false);
					}
				}

			}
		}
	}
	
	/// <summary>
	/// 宠物满级
	/// </summary>
	void PetFullUp()
	{
		// Pet counterpart of ItemFullUp; a failed diamond payment opens Pay5MB instead of Pay10MB.
		PetSaveData nPetInfo = PlayerData.m_petListInfo[(int)m_petType];
		if(nPetInfo != null)
		{
			PetInfo info =  PetData.GetPetInfoByTypeAndLv(m_petType, nPetInfo.level);
			if(info != null)
			{
				bool ok = PlayerData.TakeCost(CostType.Cost_Type_Diamond,info.m_fullCost);
				
				if(ok)
				{
					if(UIManage.instance)
					{
						UIManage.instance.ShowUpgrade(true,2,(int)info.m_type,nPetInfo.level,true);
					}
					else if(UIPlayManage.instance)
					{
						UIPlayManage.instance.ShowUpgrade(true,2,(int)info.m_type,nPetInfo.level,true);
					}
					int nFullLv = PlayerData.GetPetFullLv(m_petType);
					PlayerData.SetPetLevel(m_petType,nFullLv);
					SetPet(m_petType);
					if(UIManage.instance)
					{
						UIManage.instance.UpdateSprite();
						UIManage.instance.UpdateAssets();
					}
					else if(UIPlayManage.instance)
					{
						UIPlayManage.instance.UpdateAsset();
					}
				}
				else
				{
					diamondpanel.Pay5MB(false);
				}
			}
		}
	}
}
