/*
 * Daily login gift panel. Start marks the first m_giftday panels as taken and fills each panel
 * from the DayGiftData list at the same index. The get button claims today's gift, advances the
 * day counter, refreshes items and closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDayGfit : MonoBehaviour 
{
	public List<GameObject> m_daygift = null;
	public GameObject m_btnGet = null;
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(m_btnGet).onClick = OnGetGift;
		
		for(int i = 0 ; i < m_daygift.Count ; i++)
		{
			DayGiftPanel panel = m_daygift[i].GetComponent<DayGiftPanel>();
			if(PlayerData.m_giftday > i)
			{
				panel.SetIsGeted(true);
			}
			else
			{
				panel.SetIsGeted(false);
			}
			panel.SetDayGiftInfo(DayGiftData.GetDayGiftList()[i]);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	private void OnGetGift(GameObject obj)
	{
		SoundManager.instance.PlayingSound("ok");
		// m_giftday is the index of today's panel. For example, at 2, panels 0 and 1 show as
		// taken, panel 2 is claimed and the counter becomes 3. The counter stops at 5, so later
		// claims reuse panel 5.
		m_daygift[PlayerData.m_giftday].GetComponent<DayGiftPanel>().GetGift();
		if(PlayerData.m_giftday < 5)
		{
			PlayerData.m_giftday++;
		}
		UIManage.instance.UpdateItem();
		UIManage.instance.ShowLoginGift(false);
	}
}
