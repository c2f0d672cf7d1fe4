/*
 * Pet card in the shop. SetPetInfo looks up the pet's data for its saved level, sets the name and
 * picture, and calls UpdatePetInfo. UpdatePetInfo refreshes the level, the joined tip text, which
 * of the buy, level-up and top-level markers show, and the call button. All handlers read
 * m_petInfo, so SetPetInfo has to succeed first. Buying takes the cost and unlocks the pet at
 * level 1. Level-up opens the level-up dialog for unlocked pets only. The call button either makes
 * this pet the current one or clears the current pet to Pet_Type_Max.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpritePanel : MonoBehaviour {
    public GameObject m_txtName;
    public GameObject m_txtLv;
    public GameObject m_imgSprite;
    public GameObject m_btnBuy;
    public GameObject m_btnLvUp;
    public GameObject m_txtfunc;
    public GameObject m_txtBuy;
    public GameObject m_iconBuy;
    public GameObject m_buyPot;
    public GameObject m_btnCall;

    public GameObject m_txtCall;

    public GameObject m_lvTop;

    /// <summary>
    /// Data for this pet at its saved level; it is replaced on each refresh so that a level change
    /// picks up the new level's entry.
    /// </summary>
    private PetInfo m_petInfo;
    /// <summary>
    /// True when the call button will summon this pet, false when it will dismiss it.
    /// </summary>
    private bool m_isCall = false;
    private bool m_isBuy = false;

    private bool m_isCoins;

    public void SetPetInfo(PetType pt)
    {
        PetSaveData saveInfo = PlayerData.m_petListInfo[(int)pt];
        m_petInfo = PetData.GetPetInfoByTypeAndLv(pt, saveInfo.level);

        // A missing entry is logged and the card keeps its previous contents.
        if (m_petInfo == null)
        {
            Debug.Log(string.Format("Assert ,Can not find the pet Info Type = {0},Level = {1}", pt, saveInfo.level));
            return;
        }

        // Setting value as well as key makes the label show the localized name at once.
        UILocalize localize = m_txtName.GetComponent<UILocalize>();
        localize.key = m_petInfo.m_name;
        localize.value = Localization.Get(m_petInfo.m_name);

        m_imgSprite.GetComponent<UISprite>().spriteName = m_petInfo.m_icon;

        UpdatePetInfo();
    }

	// Use this for initialization
	void Start () {
        UIEventListener.Get(m_btnBuy).onClick = OnBuy;
        UIEventListener.Get(m_btnCall).onClick = OnCall;
        UIEventListener.Get(m_btnLvUp).onClick = OnLevelUp;
	}

    // Update is called once per frame
	void Update () {
        
	}

    public void UpdatePetInfo()
    {
        // Looked up again because buying or levelling may have changed the saved level.
        PetSaveData saveInfo = PlayerData.m_petListInfo[(int)m_petInfo.m_type];
        m_petInfo = PetData.GetPetInfoByTypeAndLv(m_petInfo.m_type, saveInfo.level);

        m_txtLv.GetComponent<UILabel>().text = string.Format("lv{0}",PlayerData.m_petListInfo[(int)m_petInfo.m_type].level);

        string functext = string.Empty;
        // Tips are joined with commas, so ["a", "b"] gives "a,b"; no tips gives empty text.
        List<string> functipList = PetData.GetPetTip(m_petInfo);
        if (functipList.Count > 0)
        {
            for (int i = 0; i < functipList.Count; ++i )
            {
                if (i != 0)
                {
                    functext += ",";
                }
                functext += functipList[i];
            }
        }

        m_txtfunc.GetComponent<UILabel>().text = functext;

        // An unlocked pet at top level shows only the top marker, an unlocked pet below it only
        // level-up, and a locked pet both buy and level-up.
        if (PlayerData.m_petListInfo[(int)m_petInfo.m_type].isUnlock)
        {
            if (PlayerData.IsPetTopLevelByType(m_petInfo.m_type))
            {
                m_btnBuy.SetActive(false);
                m_btnLvUp.SetActive(false);
                m_lvTop.SetActive(true);
            }
            else
            {
                m_btnBuy.SetActive(false);
                m_btnLvUp.SetActive(true);
                m_lvTop.SetActive(false);
            }   
        }
        else
        {
            m_btnBuy.SetActive(true);
            m_btnLvUp.SetActive(true);
            m_lvTop.SetActive(false);   
        }

        if (saveInfo.isUnlock)
        {
            // Pet_Type_Max means no pet is in use, so the button offers to summon. If this pet is
            // the current one, the button turns red and dismisses; otherwise it is green and
            // summons.
            if (PlayerData.GetCurUsePet() != PetType.Pet_Type_Max)
            {
                if ( PlayerData.GetCurUsePet() == m_petInfo.m_type)
                {
                    m_isCall = false;
                    m_txtCall.GetComponent<UISprite>().spriteName = "text_call_back_shop";
                    m_btnCall.GetComponent<UIButton>().normalSprite = "button_red";
                    m_btnCall.GetComponent<UIButton>().pressedSprite = "button_red_pressed";
                }
                else
                {
                    m_isCall = true;
                    m_txtCall.GetComponent<UISprite>().spriteName = "text_call";
                    m_btnCall.GetComponent<UIButton>().normalSprite = "button_green";
                    m_btnCall.GetComponent<UIButton>().pressedSprite = "button_green_pressed";
                }

                m_btnCall.SetActive(true);
            }
            else
            {
                m_isCall = true;
                m_txtCall.GetComponent<UISprite>().spriteName = "text_call";
                m_btnCall.GetComponent<UIButton>().normalSprite = "button_green";
                m_btnCall.GetComponent<UIButton>().pressedSprite = "button_green_pressed";
                m_btnCall.SetActive(true);
            }
        }
        else
        {
            // A locked pet shows its price and currency icon and has no call button.
            m_txtBuy.GetComponent<UILabel>().text = string.Format("{0}",m_petInfo.m_buyCost);
            m_iconBuy.GetComponent<UISprite>().spriteName = PlayerData.GetCostIcon(m_petInfo.m_buyType);
            m_btnCall.SetActive(false);
        }
    }

    private void OnBuyOrLvUp()
    {
        // A pet already at its top level shows a message instead of buying.
        if(PlayerData.IsPetTopLevelByType(m_petInfo.m_type))//满等级
        {
            UIJumpText.instance.ShowJumpText(Localization.Get("PetLvIsTop"), Color.red, 2.0f, 35);
        }
        else//购买
        {
            OnBuyDelegate();
        }
    }

    private void OnBuy(GameObject obj)
    {
        if (obj == m_btnBuy)
        {
            SoundManager.instance.PlayingSound("ok");
            OnBuyOrLvUp();
        }
    }

    private void OnLevelUp(GameObject obj)
    {
        if (obj == m_btnLvUp)
        {
            PetSaveData saveInfo = PlayerData.m_petListInfo[(int)m_petInfo.m_type];

            // Only an unlocked pet opens the level-up dialog; a locked one gets the petlock
            // message with its name.
            if (saveInfo!=null && saveInfo.isUnlock)
            {
                SoundManager.instance.PlayingSound("ok");
                UIManage.instance.ShowItemLvUp(true, false, (int)m_petInfo.m_type); 
            }
            else
            {
                SoundManager.instance.PlayingSound("ok");
                string str = string.Format(Localization.Get("petlock"), Localization.Get(m_petInfo.m_name));
                UIJumpText.instance.ShowJumpText(str, Color.red, 2.0f, 35);
            }
        }
    }

    private void OnCall(GameObject obj)
    {
        if (obj == m_btnCall)
        {
            // m_isCall, set by UpdatePetInfo, picks between making this pet current and clearing
            // the current pet. Either way UpdateSprite refreshes the shop afterwards.
            if (m_isCall)
            {
                SoundManager.instance.PlayingSound("ok");
                PlayerData.SetCurUsePet(m_petInfo.m_type);
                UIManage.instance.AddPet(m_petInfo.m_type);
            }
            else
            {
                SoundManager.instance.PlayingSound("back");
                PlayerData.SetCurUsePet(PetType.Pet_Type_Max);
                UIManage.instance.RemovePet();
            }

            UIManage.instance.UpdateSprite();
        }
    }

    void OnBuyDelegate()
    {
        // TakeCost reports whether the price was paid. On success the pet is unlocked at level 1,
        // and both the asset display and this card are refreshed. On failure a purchase prompt
        // opens: the gold one for gold prices, the other for any other currency.
        bool isok = PlayerData.TakeCost(m_petInfo.m_buyType, m_petInfo.m_buyCost);
        if (isok)
        {
            PlayerData.SetPetIsUnlock(m_petInfo.m_type, true);
            PlayerData.SetPetLevel(m_petInfo.m_type, 1);

            UIJumpText.instance.ShowJumpText(Localization.Get("buySuccess"), Color.red, 2.0f, 35);
            SoundManager.instance.PlayingSound("success");

            UIManage.instance.UpdateAssets();
            UpdatePetInfo();
        }
        else
        {
            if (m_petInfo.m_buyType == CostType.Cost_Type_Gold)
                UIManage.Pay15MB(false);
            else
                diamondpanel.Pay10MB(false);
        }
    }
}
