/*
 * Displays one achievement row and handles claiming its reward. SetAchive picks one of three looks
 * from the shared slot progress in AchiveManage. The claim handler grants the reward item and
 * moves the slot to the next achievement id, or to 0 when there is none. It then asks AchiveItem
 * to remove the row.
 */
using UnityEngine;

public class AchivePanel : MonoBehaviour
{
    public GameObject m_btnGet;
    public GameObject m_ableIcon;
    public GameObject m_itemIcon;
    public GameObject m_itemNum;
    public GameObject m_disable;
    public GameObject m_name;
    public GameObject m_txtInfo;
    public GameObject m_curNum;


    /// <summary>
    /// Set by SetAchive; while it is null the claim handler grants nothing.
    /// </summary>
    private AchiveInfo m_achiveinfo;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_btnGet).onClick = OnGet;
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void SetAchive(AchiveInfo ai)
    {
        m_achiveinfo = ai;
        // The tip is a format string whose {0} receives the target count.
        m_txtInfo.GetComponent<UILabel>().text = string.Format(Localization.Get(ai.m_tip), ai.m_num);
        m_name.GetComponent<UILocalize>().key = ai.m_name;
        m_name.GetComponent<UILocalize>().value = Localization.Get(ai.m_name);

        // Progress comes from the slot of this achievement's type, so all tiers of one type share
        // one counter; the label reads "cur/target", e.g. "12/10" once exceeded.
        int curnum = AchiveManage.m_achiveInfo[(int)ai.m_type].m_curNum;
        string value = string.Format("{0}/{1}", curnum, ai.m_num);
        if (curnum >= ai.m_num)
        {
            // A reached achievement can be claimed only while the slot still points at it; once
            // the slot has moved on, the row shows the fixed completion text and no button.
            if (ai.m_id == AchiveManage.m_achiveInfo[(int)ai.m_type].m_id)
            {
                m_btnGet.SetActive(true);
                m_btnGet.GetComponent<UIButton>().isEnabled = true;
                m_btnGet.GetComponent<TweenScale>().ResetToBeginning();
                m_btnGet.GetComponent<TweenScale>().enabled = true;
                m_disable.SetActive(false);
                m_ableIcon.SetActive(true);
                m_curNum.GetComponent<UILabel>().text = value;
            }
            else
            {
                m_btnGet.SetActive(false);
                m_btnGet.GetComponent<UIButton>().isEnabled = false;
                m_disable.SetActive(false);
                m_btnGet.GetComponent<TweenScale>().enabled = false;
                m_ableIcon.SetActive(false);
                m_curNum.GetComponent<UILabel>().text = "完成";
            }
        }
        else
        {
            // Not yet reached: the button stays visible but disabled, with the disabled overlay
            // shown.
            m_btnGet.SetActive(true);
            m_btnGet.GetComponent<UIButton>().isEnabled = false;
            m_btnGet.GetComponent<TweenScale>().enabled = false;
            m_disable.SetActive(true);
            m_ableIcon.SetActive(false);
            m_curNum.GetComponent<UILabel>().text = value;
        }

        ItemInfo info = ItemData.GetItemInfoByID(ai.m_rewardID);
        if (info != null)
        {
            m_itemIcon.GetComponent<UISprite>().spriteName = info.m_icon;
            m_itemNum.GetComponent<UILabel>().text = string.Format("x{0}", ai.m_rewardNum);
        }
    }

    void OnGet(GameObject obj)
    {
        if (obj == m_btnGet)
        {
            SoundManager.instance.PlayingSound("ok");

            if (m_achiveinfo != null)
            {
                ItemData.AddItemToSaves(new ItemRecord(m_achiveinfo.m_rewardID, m_achiveinfo.m_rewardNum));
                ItemInfo item = ItemData.GetItemInfoByID(m_achiveinfo.m_rewardID);
                if (item != null)
                {
                    UIJumpText.instance.ShowJumpText(string.Format("{0}{1}x{2}", Localization.Get("itemgift"), Localization.Get(item.m_name), m_achiveinfo.m_rewardNum));
                }
                UIManage.instance.UpdateItem();
                UIManage.instance.UpdateActor();
                UIManage.instance.UpdateAssets();

                // Passing num 0 keeps the slot's progress for the next tier; id 0 makes UpdateList
                // list every achievement of this type.
                AchiveInfo info = AchiveData.GetNextAchiveInfoByID(m_achiveinfo.m_id);
                if (info != null)
                {
                    AchiveManage.SetAchive(m_achiveinfo.m_type, info.m_id, 0);
                }
                else
                {
                    AchiveManage.SetAchive(m_achiveinfo.m_type, 0, 0);
                }
                SoundManager.instance.PlayingSound("success");
            }

            // Runs even when m_achiveinfo is null, so any click on the button removes the row.
            AchiveItem.instance.RemoveAchive(this);
        }
    }
}
