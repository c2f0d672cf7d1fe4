/*
 * Shows a start-of-game shop panel listing every item in ItemData that is for sale and whose type
 * ranks below the gift-package type, and makes the start button shake at intervals. Start wires
 * the two buttons and builds the grid through Init, which creates one panel per item with AddItem.
 * FixedUpdate runs the shake cycle while the object is active. Pressing start hides the panel and
 * then either warns that the selected actor is locked or starts the game effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartShop : MonoBehaviour 
{
	public GameObject m_btnStart = null;
	public GameObject m_btnClose = null;
	public UIGrid m_grid = null;
	public class ItemShow
	{
		public int m_id;
		public ItemType m_type;
	}
	private List<ItemPanel> m_itemlist = new List<ItemPanel>();
	private List<ItemShow> m_iteminfo = new List<ItemShow>();
	private float m_time = 0.0f;
	private float m_shakeTime = 0.0f;
	// Use this for initialization
	void Start () 
	{	
		UIEventListener.Get(m_btnClose).onClick = OnClose;
		UIEventListener.Get(m_btnStart).onClick = OnStart;
		Init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Every 2 seconds of accumulated step time, the rotation tween restarts and gets a 0.4 second
	/// shake window. Once the window runs out, each later step resets the button to identity
	/// rotation and disables the tween. With a 0.02 s step, that is about 100 steps between shakes
	/// and about 20 steps of shaking. The step that restarts the tween does not add to m_time.
	/// </summary>
	void FixedUpdate()
	{
		if(gameObject.activeSelf)
		{
			if(m_time >= 2.0f)
			{
				m_time = 0.0f;
				m_btnStart.GetComponent<TweenRotation>().ResetToBeginning();
				m_btnStart.GetComponent<TweenRotation>().enabled = true;
				m_shakeTime = 0.4f;
			}
			else
			{
				m_time += Time.deltaTime;
				if(m_shakeTime > 0.0f)
				{
					m_shakeTime -= Time.deltaTime;
				}
				else
				{
					m_shakeTime = 0;
					m_btnStart.transform.localRotation = Quaternion.identity;
					m_btnStart.GetComponent<TweenRotation>().enabled = false;
				}
			}
		}
	}
	/// <summary>
	/// m_itemlist and m_iteminfo are filled in step, so index i in each refers to the same item;
	/// UpdateItem depends on this. Only gift packages keep their id; every other type is shown by
	/// type alone, with id -1.
	/// </summary>
	private void AddItem(ItemInfo ii)
	{
		GameObject prefab = Resources.Load<GameObject>("Prefabs/UI/Item_Show");
		GameObject item = NGUITools.AddChild(m_grid.gameObject,prefab);
		ItemPanel itemPanel = item.GetComponent<ItemPanel>();
		m_itemlist.Add(itemPanel);
		ItemShow item_show = new ItemShow();
		item_show.m_type = ii.m_type;
		item_show.m_id = (ii.m_type == ItemType.Item_Type_GiftPackage)?ii.m_id:-1;
		m_iteminfo.Add(item_show); 		
		itemPanel.SetItemInfo(item_show.m_type,item_show.m_id);
		m_grid.repositionNow = true;
	}
	private void Init()
	{
		for(int i = 0 ; i < m_itemlist.Count ; i++)
		{
			Destroy(m_itemlist[i].gameObject);
		}
		m_itemlist.Clear();
		for(int i = 0 ; i < ItemData.itemInfo.Count ; i++)
		{
			if(ItemData.itemInfo[i].m_isSell && ItemData.itemInfo[i].m_type < ItemType.Item_Type_GiftPackage)
			{
				AddItem(ItemData.itemInfo[i]);
			}
		}
	}
	/// <summary>
	/// Redraws each panel from its stored type and id. This assumes m_iteminfo has at least as many
	/// entries as m_itemlist.
	/// </summary>
	public void UpdateItem()
	{
		for(int i = 0 ; i < m_itemlist.Count ; i++)
		{
			m_itemlist[i].SetItemInfo(m_iteminfo[i].m_type,m_iteminfo[i].m_id);
		}
	}
	private void OnClose(GameObject obj)
	{
		OnReturn();
	}
	/// <summary>
	/// Nothing happens while an actor change is in progress. Otherwise the panel is hidden and the
	/// sound plays before the unlock check, so a locked actor still closes the shop and only shows
	/// the jump text.
	/// </summary>
	private void OnStart(GameObject obj)
	{		
		if(UIManage.instance.GetIsChangeActor())
		{
			return ;
		}
		UIManage.instance.ShowStartShop(false);
		SoundManager.instance.PlayingSound("ok");
		if(!PlayerData.GetSelectActor().isUnlock)
		{
			UIJumpText.instance.ShowJumpText(Localization.Get("unlockDress"),new Color(),2.00f,35);
		}
		else
		{
			UIManage.instance.GameStartEffct();
		}
	}
	private void OnReturn()
	{
		UIManage.instance.ShowStartShop(false);
	}
}
