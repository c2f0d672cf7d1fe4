/*
 * Builds the in-game item shop list and shows the player's coin and diamond totals. Awake creates
 * one ItemPanel per sellable item before Start wires up the close and top-up buttons. Closing and
 * the top-up buttons act only when UIPlayManage has an instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemShop : MonoBehaviour 
{
	public GameObject m_scroll;
	public GameObject m_grid;

	public GameObject m_btnClose;
	public GameObject m_btnCoinAdd;
	public GameObject m_btnDiamondAdd;

	public UILabel m_txtCoin;
	public UILabel m_txtDiamond;

	private List<ItemPanel> m_itemlist = new List<ItemPanel>();

	void Awake()
	{
		InitItem();
		UpdateAsset();
	}
	// Use this for initialization
	void Start () {
		UIEventListener.Get(m_btnClose).onClick = OnClose;
		// Both the coin and the diamond add buttons open the diamond shop.
		UIEventListener.Get(m_btnCoinAdd).onClick = OnDiamondShop;
		UIEventListener.Get(m_btnDiamondAdd).onClick = OnDiamondShop;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void UpdateAsset()
	{
		m_txtCoin.text = string.Format("{0}",PlayerData.coins);
		m_txtDiamond.text = string.Format("{0}",PlayerData.diamond);
	}

	void OnClose(GameObject obj)
	{
		OnReturn();
	}

	void OnReturn()
	{
		if(UIPlayManage.instance)
		{
			UIPlayManage.instance.ShowItemShop(false);
			UIGamePlay.instance.ShowResume(true);
		}
	}

	void OnDiamondShop(GameObject obj)
	{
		if(UIPlayManage.instance)
		{
			UIPlayManage.instance.ShowDiamondShop(true);
		}
	}

	/// <summary>
	/// Safe to call again: it destroys the earlier panels before rebuilding. Only items flagged for
	/// sale with a type up to Item_Type_Magnet are listed.
	/// </summary>
	public void InitItem()
	{
		foreach(ItemPanel obj in m_itemlist)
		{
			Destroy(obj.gameObject);
		}
		m_itemlist.Clear();

		for(int i = 0;i < ItemData.itemInfo.Count; i ++)
		{
			if(ItemData.itemInfo[i].m_isSell && ItemData.itemInfo[i].m_type <= ItemType.Item_Type_Magnet)
			{
				ItemType type = ItemData.itemInfo[i].m_type;
				int itemid = ItemData.itemInfo[i].m_id;
				AddItem(type,itemid);
			}
		}
	}

	void AddItem(ItemType type,int itemid = -1)
	{
		// The prefab is loaded from Resources on every call and instantiated under the grid.
		GameObject item = Resources.Load( "Prefabs/UI/Item_Show" ) as GameObject;
		
		ItemPanel obj = NGUITools.AddChild(m_grid,item).GetComponent<ItemPanel>();
		m_itemlist.Add(obj);
        // The ID is passed only for gift packages, matching how ItemPanel.SetItemInfo looks items
        // up.
        obj.SetItemInfo(type,type == ItemType.Item_Type_GiftPackage ? itemid : -1);
		// Asks the UIGrid to re-lay out its children after each new entry.
		m_grid.GetComponent<UIGrid>().repositionNow = true;
	}
}
