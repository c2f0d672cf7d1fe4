/*
 * Fills an upgrade panel for an item type or pet type, showing either the current level or a
 * preview of the next one. SetItem uses one info line and hides the list labels. SetSprite hides
 * the info line and spreads the pet's tips over the list labels.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemLvUpPanel : MonoBehaviour {

    public UILabel m_txtTitle;
    public UISprite m_objIcon;
    public UILabel m_txtlv;
    public UILabel m_txtInfo;
    public List<UILabel> m_stxtInfo;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetItem(ItemType it,bool islvBef)
    {

        // PlayerData.m_itemListInfo is indexed by the ItemType's numeric value.
        ItemSaveData isd = PlayerData.m_itemListInfo[(int)it];
        if (isd != null)
        {
            ItemInfo ii = ItemData.GetItemInfoByTypeAndLv(it, isd.level);
           
            if (ii != null)
            {
                m_objIcon.spriteName = ii.m_icon;

                int lv = isd.level;
                string info = string.Format(Localization.Get(ii.m_tip) , ii.m_properyValue1);

                // When islvBef is true, the current level is shown; when false, lv+1 is previewed
                // unless the type is at its top level. If the next level has no ItemInfo, the
                // label still shows lv+1 with the current tip, e.g. level 2 shows lv3 with level
                // 2's text.
                if (!islvBef && !PlayerData.IsItemTopLevelByType(it))
                {
                    lv++;
                    ItemInfo iiNext = ItemData.GetItemInfoByTypeAndLv(it, lv);
                    if (iiNext != null)
                    {
                        info = string.Format(Localization.Get(iiNext.m_tip), iiNext.m_properyValue1);
                    }
                }

                m_txtlv.text = string.Format("lv{0}",lv);
                // info is already localized and formatted here, and it is passed through
                // Localization.Get once more.
                m_txtInfo.text = Localization.Get(info);
                m_txtInfo.gameObject.SetActive(true);
                for (int i = 0; i < m_stxtInfo.Count; ++i)
                    m_stxtInfo[i].gameObject.SetActive(false);
            }

        }
    }
    public void SetSprite(PetType pt, bool islvBef)
    {
 
        PetSaveData psd = PlayerData.m_petListInfo[(int)pt];
        if (psd != null)
        {
            PetInfo pi = PetData.GetPetInfoByTypeAndLv(pt, psd.level);
            if (pi != null)
            {
                m_objIcon.spriteName = pi.m_icon;

                int lv = psd.level;

                List <string> tips = PetData.GetPetTip(pi);
                // Same current-or-next choice as SetItem, using the pet's level data.
                if (!islvBef && !PlayerData.IsPetTopLevelByType(pt))
                {
                    lv++;
                    PetInfo piNext = PetData.GetPetInfoByTypeAndLv(pt, lv);
                    if (piNext != null)
                    {
                        tips = PetData.GetPetTip(piNext);
                    } 
                }

                m_txtlv.text = string.Format("lv{0}", lv);
                m_txtInfo.gameObject.SetActive(false);
                for (int i = 0; i < m_stxtInfo.Count; ++i)
                {
                    // Labels past the number of tips are hidden.
                    if (i < tips.Count)
                    {
                        m_stxtInfo[i].gameObject.SetActive(true);
                        m_stxtInfo[i].text = tips[i];
                    }
                    else
                        m_stxtInfo[i].gameObject.SetActive(false);
                }
            }

        }
    }

}
