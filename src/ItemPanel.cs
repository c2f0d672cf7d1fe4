/*
 * Shows one shop item in a panel and handles buying it or opening its level-up dialog. SetItemInfo
 * looks up the item's data. A gift package is found by ID; any other item by its type and the
 * level saved in PlayerData. UpdateItemInfo then fills the labels and buttons from the current
 * save state. A purchase pays in coins or diamonds, or goes through Recharge for RMB items.
 * OnBuyItemSuccess adds the rewards to the save, refreshes this panel and updates any open UI
 * managers.
 */
using UnityEngine;
using Umeng;

public class ItemPanel : MonoBehaviour 
{

	public GameObject m_txtName;
	public GameObject m_txtLv;
	public GameObject m_imgSprite;
	public GameObject m_btnLevelUp;
	public GameObject m_btnBuy;
	
	public GameObject m_txtBuy;
	public GameObject m_iconBuy;
	public GameObject m_lvBack;
	public GameObject m_buyPot;
	public GameObject m_tip;

    public GameObject m_num;

    public GameObject m_lvTop;

	/// <summary>
	/// Item data currently shown; it stays null when the lookup in SetItemInfo fails.
	/// </summary>
	private ItemInfo m_itemInfo = null;


	// Use this for initialization
	void Start () {
		UIEventListener.Get(m_btnBuy).onClick = OnBuy;
		UIEventListener.Get(m_btnLevelUp).onClick = OnLevelUp;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// id is used only for gift packages. Other types ignore it and read their level from
	/// PlayerData.m_itemListInfo, indexed by the type's integer value.
	/// </summary>
	public void SetItemInfo(ItemType it,int id = -1)
	{
		m_itemInfo = null;
		ItemSaveData saveData = null;
        if (it == ItemType.Item_Type_GiftPackage)
        {
            m_itemInfo = ItemData.GetItemInfoByID(id);
        }
        else
        {
            saveData = PlayerData.m_itemListInfo[(int)it];
            m_itemInfo = ItemData.GetItemInfoByTypeAndLv(it, saveData.level);
        }
		// When no data matches, the panel keeps its previous texts and sprite.
		if(m_itemInfo == null)
			return;

		UILocalize local = m_txtName.GetComponent<UILocalize>();
		local.key = m_itemInfo.m_name;
		local.value = Localization.Get(m_itemInfo.m_name);

		m_imgSprite.GetComponent<UISprite>().spriteName = m_itemInfo.m_icon;
        
		UpdateItemInfo();
	}

	/// <summary>
	/// Looks the item up again so the panel reflects a level or count changed by a purchase or
	/// upgrade, not the data cached when the panel was set.
	/// </summary>
	private void UpdateItemInfo()
	{
		ItemSaveData saveData = null;
        if (m_itemInfo.m_type == ItemType.Item_Type_GiftPackage)
        {
            m_itemInfo = ItemData.GetItemInfoByID(m_itemInfo.m_id);
        }
        else
        {
            saveData = PlayerData.m_itemListInfo[(int)m_itemInfo.m_type];
            m_itemInfo = ItemData.GetItemInfoByTypeAndLv(m_itemInfo.m_type, saveData.level);
        }
		if(m_itemInfo == null)
			return;

		// The number of format arguments depends on which property values are zero. For example,
		// value1=5 and value2=0 calls Format(tip, 5); value1=5, value2=3, value3=0 passes 5 and 3.
		string tip = string.Empty;
		if(m_itemInfo.m_properyValue2 == 0)
		{
            tip = string.Format(Localization.Get(m_itemInfo.m_tip), m_itemInfo.m_properyValue1);
		}
		else if(m_itemInfo.m_properyValue3 == 0)
		{
            tip = string.Format(Localization.Get(m_itemInfo.m_tip), m_itemInfo.m_properyValue1, m_itemInfo.m_properyValue2);
		}
		else
		{
            tip = string.Format(Localization.Get(m_itemInfo.m_tip), m_itemInfo.m_properyValue1, m_itemInfo.m_properyValue2, m_itemInfo.m_properyValue3);
		}
		m_tip.GetComponent<UILabel>().text = tip;

        if (m_itemInfo.m_type == ItemType.Item_Type_GiftPackage)
        {
            m_txtLv.GetComponent<UILabel>().text = string.Empty;
            m_num.GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            m_txtLv.GetComponent<UILabel>().text = string.Format("lv{0}", saveData.level);
            m_num.GetComponent<UILabel>().text = string.Format("x{0}", saveData.num);
        }
		// Gift packages count as top level, so their level-up button is always hidden.
		bool top = m_itemInfo.m_type == ItemType.Item_Type_GiftPackage || PlayerData.IsItemTopLevelByType(m_itemInfo.m_type);
		
		m_btnBuy.SetActive(true);
        if (m_itemInfo.m_type == ItemType.Item_Type_GiftPackage)
        {
            m_lvBack.SetActive(false);
            m_lvTop.SetActive(false);
        }
        else
        {
            m_lvTop.SetActive(top);
        }
		m_btnLevelUp.SetActive(!top);

		m_txtBuy.GetComponent<UILabel>().text = string.Format("{0}",m_itemInfo.m_buyCost);
		m_iconBuy.GetComponent<UISprite>().spriteName = PlayerData.GetCostIcon(m_itemInfo.m_buyType);
	}

	/// <summary>
	/// RMB items hand off to Recharge and are granted in PayGiftRMBCallBack. Coin and diamond items
	/// are deducted immediately.
	/// </summary>
	void OnBuy(GameObject obj)
	{
		if(obj == m_btnBuy)
		{
			SoundManager.instance.PlayingSound("ok");
			if(m_itemInfo.m_buyType == CostType.Cost_Type_RMB)
			{
				Recharge.instance.CallRecharge(m_itemInfo.m_buyCost,PayGiftRMBCallBack,null);
				return;
			}
			
			// TakeCost returns false when the balance is too low. The matching top-up screen opens
			// instead: the coin one for coins, the diamond one otherwise.
			bool enough = PlayerData.TakeCost(m_itemInfo.m_buyType,m_itemInfo.m_buyCost);

			if(enough == false)
			{
				if(m_itemInfo.m_buyType == CostType.Cost_Type_Coin)
					UIManage.Pay15MB(false);
				else
					diamondpanel.Pay5MB(false);
				return;
			}
			// Reports the purchase to Umeng analytics before the rewards are granted.
			Umeng.GA.Buy(m_itemInfo.m_buyType.ToString(),1,m_itemInfo.m_buyCost);
			OnBuyItemSuccess();
		}
	}

	/// <summary>
	/// Recharge result handler. Only the string "10" is treated as success, and only gift packages
	/// grant their drop list. It returns true only when items were added.
	/// </summary>
	bool PayGiftRMBCallBack(string str)
	{
		if(str == "10")
		{
			ItemRecord[] _itemList = null;
			if(m_itemInfo.m_type == ItemType.Item_Type_GiftPackage)
			{
				_itemList = new ItemRecord[m_itemInfo.m_dropItem.Length];
				for(int i = 0;i < m_itemInfo.m_dropItem.Length;i ++)
				{
					_itemList[i] = DropData.GetDropItem(m_itemInfo.m_dropItem[i]);
				}
				for(int i = 0;i < _itemList.Length;i ++)
				{
					ItemData.AddItemToSaves(_itemList[i]);
				}
				UpdateItemInfo();
				return true;
			}
			return false;
		}
		return false;
	}
	void OnBuyItemSuccess()
	{
		ItemRecord[] _itemList = null;
		// Gift packages and item types strictly between DecCoinPer and Distance grant their drop
		// table, one DropData lookup per entry. Every other type grants one unit of itself.
		if(m_itemInfo.m_type == ItemType.Item_Type_GiftPackage || (m_itemInfo.m_type > ItemType.Item_Type_DecCoinPer 
		   && m_itemInfo.m_type < ItemType.Item_Type_Distance))
		{
			_itemList = new ItemRecord[m_itemInfo.m_dropItem.Length];
			for(int i = 0;i < m_itemInfo.m_dropItem.Length;i ++)
			{
				_itemList[i] = DropData.GetDropItem(m_itemInfo.m_dropItem[i]);
			}
		}
		else
		{
			_itemList = new ItemRecord[1];
			_itemList[0] = new ItemRecord(m_itemInfo.m_type,1);
		}
		for(int i = 0;i < _itemList.Length;i ++)
		{
			ItemData.AddItemToSaves(_itemList[i]);
		}
		UpdateItemInfo();
		// Each manager is refreshed only if its instance exists, so the panel works both in the
		// menu and during play.
		if(UIManage.instance)
		{
			UIManage.instance.UpdateItem();
			UIManage.instance.UpdateAssets();
			UIManage.instance.UpdateActor();
		}
		if(UIPlayManage.instance)
		UIPlayManage.instance.UpdateAsset();
		if(UIGamePlay.instance)
		UIGamePlay.instance.UpdateSkill();

		string tip = string.Empty;
        if (m_itemInfo.m_type != ItemType.Item_Type_GiftPackage)
        {
            tip = Localization.Get("buySuccess");
        }
        else
        {
            tip = Localization.Get("itemgift") + Localization.Get(m_itemInfo.m_tip);
        }

		UIJumpText.instance.ShowJumpText(tip,Color.red,2,35);
		SoundManager.instance.PlayingSound("success");
	}

	void OnLevelUp(GameObject obj)
	{
		if(obj == m_btnLevelUp)
		{
			SoundManager.instance.PlayingSound("ok");
			// Checked again at click time, even though UpdateItemInfo hides the button at top
			// level.
			if(PlayerData.IsItemTopLevelByType(m_itemInfo.m_type))
			{
				UIJumpText.instance.ShowJumpText(string.Format(Localization.Get("LvUPMax"),Localization.Get(m_itemInfo.m_name)),Color.red,2,35);
				return;
			}

			// Prefers the menu UI manager and falls back to the in-play one. If neither exists,
			// the click only plays the sound.
			if(UIManage.instance)
				UIManage.instance.ShowItemLvUp(true,true,(int)m_itemInfo.m_type);
			else if(UIPlayManage.instance)
				UIPlayManage.instance.ShowItemLvUp(true,true,(int)m_itemInfo.m_type);
		}
	}
}
