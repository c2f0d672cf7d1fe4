/*
 * Displays one daily gift slot and grants its reward. SetDayGiftInfo fills the title, count and
 * icon from a DayGiftInfo and keeps it for GetGift, so it must be called first. GetGift adds the
 * item to saves, records progress and shows floating text. SetIsGeted switches the background and
 * check mark for a claimed slot.
 */
using UnityEngine;

public class DayGiftPanel : MonoBehaviour {

    public GameObject m_check;
    public GameObject m_txtTitle;
    public GameObject m_icon;
    public GameObject m_txtNum;
    public GameObject m_back;

    DayGiftInfo m_dayGiftInfo = null;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void SetDayGiftInfo(DayGiftInfo dgi)
    {
        m_dayGiftInfo = dgi;
        UILabel txtTitle = m_txtTitle.GetComponent<UILabel>();
        txtTitle.text = string.Format("第{0}天", dgi.m_id);
        UILabel txtNum = m_txtNum.GetComponent<UILabel>();
        txtNum.text = string.Format("x{0}", dgi.m_itemNum);
        UISprite icon = m_icon.GetComponent<UISprite>();
        icon.spriteName = dgi.m_icon;
    }
    public void GetGift()
    {
        ItemRecord ir = new ItemRecord(m_dayGiftInfo.m_itemID, m_dayGiftInfo.m_itemNum);
        ItemData.AddItemToSaves(ir);
        // Stores the day before this gift's id, e.g. claiming day 3 sets m_giftday to 2.
        PlayerData.m_giftday = m_dayGiftInfo.m_id-1;

        ItemInfo ii = ItemData.GetItemInfoByID(m_dayGiftInfo.m_itemID);
        // The floating text is skipped when the item id has no ItemInfo, but the item has already
        // been granted.
        if (ii != null)
        {
            string str = string.Format("获得{0}{1}",m_dayGiftInfo.m_itemNum, Localization.Get(ii.m_name));
            UIJumpText.instance.ShowJumpText(str, Color.red, 2, 35);
        }
    }
    public void SetIsGeted(bool isGeted)
    {
        if (isGeted)
        {
            this.GetComponent<UISprite>().spriteName = "bg_pay_blue";
        }
        else
        {
            this.GetComponent<UISprite>().spriteName = "bg_pay_yellow";
        }
        m_check.SetActive(isGeted);
    }
}
