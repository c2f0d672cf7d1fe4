/*
 * Sends the typed CD key through NetworkManger.ExchageCDKey and handles the result in
 * OnExchangeResult. That callback closes the panel, shows an error for a null result, and
 * otherwise saves the granted items and refreshes the item, asset and actor views.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICDKey : MonoBehaviour 
{
	public GameObject m_btnClose = null;
	public GameObject m_input = null;
	public GameObject m_btnOk = null;
	
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(m_btnClose).onClick = OnClose;
		UIEventListener.Get(m_btnOk).onClick = OnDiefine;
	}
	
	// Update is called once per frame
	void Update () {
	
	}	

	private void OnClose(GameObject obj)
	{
		OnReturn();
	}
	private void OnDiefine(GameObject obj)
	{
		SoundManager.instance.PlayingSound("ok");
		string text = m_input.GetComponent<UILabel>().text;

		NetworkManger.ExchageCDKey(text,OnExchangeResult);
	}
	/// <summary>
	/// A null list means the exchange failed. An empty array saves nothing and shows no message.
	/// Records whose id does not resolve are skipped entirely.
	/// </summary>
	private void OnExchangeResult(ItemRecord[] itemlist)
	{
		UIManage.instance.ShowCDKey(false);
		
		if(itemlist == null)
		{
			UIJumpText.instance.ShowJumpText(Localization.Get("cdkeyerror"),new Color(),2.00f,35);
		}	
		else
		{
			string text = string.Empty;
			List<string> giftItems = new List<string>();
			for(int i = 0 ; i < itemlist.Length ; i++)
			{
				ItemRecord record = itemlist[i];
				ItemInfo info = ItemData.GetItemInfoByID(record.m_id);
				if(info != null)
				{
					// A gift package is not saved itself. Each id in m_dropItem is resolved
					// through DropData.GetDropItem, all resulting records are saved, and only then
					// are their names listed.
					if(info.m_type == ItemType.Item_Type_GiftPackage)
					{
						ItemRecord[] list = new ItemRecord[info.m_dropItem.Length];
						for(int j = 0 ; j < info.m_dropItem.Length ; j++)
						{
							list[j] = DropData.GetDropItem(info.m_dropItem[j]);

						}
						foreach(ItemRecord item in list)
						{
							ItemData.AddItemToSaves(item);
						}
						for(int j = 0 ; j < list.Length ; j++)
						{
							ItemInfo newInfo = ItemData.GetItemInfoByID(list[j].m_id);
							if(newInfo != null)
							{
								text =  string.Format("{0}x{1}",Localization.Get(newInfo.m_name),list[j].m_num);
								giftItems.Add(text);
							}						
						}
						
					}
					else 
					{
						ItemData.AddItemToSaves(record);
						text =  string.Format("{0}x{1}",Localization.Get(info.m_name),itemlist[i].m_num);
						giftItems.Add(text);
					}
				}
			}
			UIManage.instance.UpdateItem();
			UIManage.instance.UpdateAssets();
			UIManage.instance.UpdateActor();
			// The message is the localized itemgift text followed by the entries joined with
			// commas, for example A x1,B x3.
			if(giftItems.Count > 0)
			{
				text = Localization.Get("itemgift");
				for(int i = 0 ; i < giftItems.Count ; i++)
				{
					if(i != 0)
					{
						text += ",";
					}
					text += giftItems[i];
				}
				UIMessageBox.instance.ShowMessageOK(text , null);
			}
		}
	}
	private void OnReturn()
	{
		SoundManager.instance.PlayingSound("back");
		UIManage.instance.ShowCDKey(false);
	}
}
