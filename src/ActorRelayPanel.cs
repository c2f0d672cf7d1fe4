/*
 * Shows one actor as a choice on the relay and revive screen, with its icon, level and a button
 * whose action depends on the actor's state. SetTimeUse picks the mode. A locked actor gets a
 * purchase button priced from its attributes, an already used actor gets a diamond revive, and any
 * other actor gets a coin relay. A successful revive or relay switches the current actor in
 * PlayerData and GameAttribute and sets isRelive. A failed payment opens a diamond purchase
 * dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActorRelayPanel : MonoBehaviour
{
    public GameObject m_actorIcon;
    public GameObject m_txtCost;
    public GameObject m_iconCost;
    public UIEventListener m_btnBuy;
    public GameObject m_txtName;
    public GameObject m_iconBack;
    public UILabel m_txtLev;//dress level
    public UISprite m_imgBuyDec;
	public UILabel m_txtBuyActor;//人物购买
	
    
    private ActorRelive m_actorRelive;
    /// <summary>
    /// Revive price in diamonds, also the starting cost in SetTimeUse.
    /// </summary>
    private int costRelive = 25;
    /// <summary>
    /// Relay price in coins; when coins run short, the diamond price is this divided by
    /// PlayerData.coinChangeDiamondRate.
    /// </summary>
    private int costRelay = 1000;

    private int m_timeUse = 0;
    /// <summary>
    /// Seconds since the last shake started; m_shakeTime holds how long the current shake still
    /// runs.
    /// </summary>
    private float m_time;
    private float m_shakeTime = 0;

    private List<RelayCost> m_costList = new List<RelayCost>();

    /// <summary>
    /// Filled in Start and indexed by actor type in SetTimeUse, so actor types must stay within 0
    /// to 3.
    /// </summary>
    private string[] m_iconBackName = new string[4];

    // Use this for initialization
    void Start()
    {
        m_iconBackName[0] = "bg_head_4";
        m_iconBackName[1] = "bg_head_2";
        m_iconBackName[2] = "bg_head_1";
        m_iconBackName[3] = "bg_head_3";
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// In revive mode the button's rotation tween restarts every 2 seconds and runs for 0.4
    /// seconds, then the rotation resets to identity. In any other mode, or while the panel is
    /// inactive, the tween stays off.
    /// </summary>
    void FixedUpdate()
    {
        if (gameObject.activeSelf)
        {
            if (m_actorRelive != null && m_actorRelive.isUsed)
            {
                if (m_time >= 2.0f)
                {
                    m_time = 0.0f;
                    m_btnBuy.GetComponent<TweenRotation>().ResetToBeginning();
                    m_btnBuy.GetComponent<TweenRotation>().enabled = true;
                    m_shakeTime = 0.4f;
                }
                else
                {
                    m_time += Time.deltaTime;
                    if (m_shakeTime > 0)
                    {
                        m_shakeTime -= Time.deltaTime;
                    }
                    else
                    {
                        m_shakeTime = 0;
                        m_btnBuy.transform.localRotation = Quaternion.identity;
                        m_btnBuy.GetComponent<TweenRotation>().enabled = false;
                    }
                }
            }
            else
            {
                m_btnBuy.GetComponent<TweenRotation>().enabled = false;
            }
        }
        else
        {
            m_btnBuy.GetComponent<TweenRotation>().enabled = false;
        }
    }

    /// <summary>
    /// Needs a non-null actor entry. Each call replaces the click handler, so the last call decides
    /// what the button does. Cost and currency start as the diamond revive price and are overridden
    /// for the buy and relay modes.
    /// </summary>
    public void SetTimeUse(int timeUse, ActorRelive at)
    {
        int cost = costRelive;
        CostType ct = CostType.Cost_Type_Diamond;
        m_actorRelive = at;

        ActorAttribute actorInfo = PlayerData.GetActorInfoByType(m_actorRelive.actorType);
        UISprite sp = m_actorIcon.GetComponent<UISprite>();

        sp.spriteName = actorInfo.m_icon;
        sp.color = Color.white;
        // The locked check comes before the used check, so a locked actor always gets the purchase
        // button.
        if (!m_actorRelive.isUnlock)
        {
            ActorAttribute info = PlayerData.GetActorInfoByType(m_actorRelive.actorType);

            cost = info.m_buyCost;
            ct = info.m_buyType;

            m_btnBuy.onClick = OnBuyActor;
            m_imgBuyDec.spriteName = "text_buy_shop";
            m_btnBuy.GetComponent<UISprite>().spriteName = "button_red";
            m_btnBuy.GetComponent<UIButton>().normalSprite = "button_red";
            m_btnBuy.GetComponent<UIButton>().pressedSprite = "button_red_pressed";
            // Locked actors are tinted cyan; the white reset above undoes this when the row is
            // reused for an unlocked actor.
            sp.color = new Color(0.0f, 1.0f, 1.0f);
        }
        else if (m_actorRelive.isUsed)
        {
            m_btnBuy.onClick = OnBuyRelive;
            m_imgBuyDec.spriteName = "text_revive";
			m_btnBuy.GetComponent<UISprite>().spriteName = "button_blue";
            m_btnBuy.GetComponent<UIButton>().normalSprite = "button_blue";
            m_btnBuy.GetComponent<UIButton>().pressedSprite = "button_blue_pressed";
        }
        else
        {
            cost = costRelay;
            m_btnBuy.onClick = OnRelayBuy;
            ct = CostType.Cost_Type_Coins;
            m_imgBuyDec.spriteName = "text_relay";
			m_btnBuy.GetComponent<UISprite>().spriteName = "button_green";
            m_btnBuy.GetComponent<UIButton>().normalSprite = "button_green";
            m_btnBuy.GetComponent<UIButton>().pressedSprite = "button_green_pressed";
        }

        UISprite iconSp = m_iconCost.GetComponent<UISprite>();
        iconSp.spriteName = PlayerData.GetCostIcon(ct);

        m_txtCost.GetComponent<UILabel>().text = string.Format("{0}", cost);
        m_iconBack.GetComponent<UISprite>().spriteName = m_iconBackName[(int)m_actorRelive.actorType];

        //dress level
        string lev = "lv ";
        // The level is read from PlayerData's actor list, not from the ActorRelive entry.
        lev += PlayerData.m_actorListInfo[(int)m_actorRelive.actorType].level;
        m_txtLev.text = lev;
    }

    void OnRelayBuy(GameObject obj)
    {
        if (obj == m_btnBuy.gameObject)
        {
            SoundManager.instance.PlayingSound("ok");

            // Re-checked from PlayerData because the mode was chosen back when SetTimeUse ran.
            if (!PlayerData.m_actorListInfo[(int)m_actorRelive.actorType].isUnlock)
            {
                UIJumpText.instance.ShowJumpText(Localization.Get("unlockDress"));
                return;
            }

            int cost = costRelay;
            CostType ct = CostType.Cost_Type_Coins;
            bool result = PlayerData.TakeCost(ct, cost);
            if (result)
            {
                UIPlayManage.instance.SetCoins(PlayerData.coins);
                PlayerData.SetCurUseActor(m_actorRelive.actorType);
                GameAttribute.gameAttribute.SetUseActor(m_actorRelive.actorType);
                GameAttribute.gameAttribute.isRelive = true;
                SoundManager.instance.PlayingSound("success");
            }
            else
            {
                // Example: at a rate of 10 the 1000-coin relay costs 100 diamonds; integer
                // division drops any remainder.
                cost = costRelay / PlayerData.coinChangeDiamondRate;
                string msg = string.Format(Localization.Get("nocoinbuyrelay"), cost);
                UIMessageBox.instance.ShowMessageBoxOKCancel(msg, "text_ok", "text_cancel", UseDiamondBuyRelay);

                // The diamond purchase dialog opens right away too, alongside the confirmation
                // box.
                diamondpanel.Pay5MB(false);
            }
        }
    }

    //用钻石购买续命
    void UseDiamondBuyRelay()
    {
        // Runs when the confirmation box is accepted; it recomputes the same diamond price as
        // OnRelayBuy, so both must change together.
        int cost = costRelay / PlayerData.coinChangeDiamondRate;
        CostType ct = CostType.Cost_Type_Diamond;
        bool result = PlayerData.TakeCost(ct, cost);

        if (result)
        {
            UIPlayManage.instance.SetCoins(PlayerData.coins);
            PlayerData.SetCurUseActor(m_actorRelive.actorType);
            GameAttribute.gameAttribute.SetUseActor(m_actorRelive.actorType);
            GameAttribute.gameAttribute.isRelive = true;
            SoundManager.instance.PlayingSound("success");
        }
        else
        {
            if (UIPlayManage.instance)
            {
                diamondpanel.Pay5MB(false);
            }
        }
    }

    /// <summary>
    /// Reached by name through Invoke in OnBuyRelive, so renaming it breaks the delayed call.
    /// </summary>
    void donbuyrelive()
    {
        diamondpanel.Pay5MB(false);
    }

    /// <summary>
    /// Charges the revive price in diamonds; on failure the diamond dialog opens after 0.1 seconds,
    /// and only while UIPlayManage exists.
    /// </summary>
    void OnBuyRelive(GameObject obj)
    {
        SoundManager.instance.PlayingSound("ok");
        int cost = costRelive;
        CostType ct = CostType.Cost_Type_Diamond;
        bool result = PlayerData.TakeCost(ct, cost);
        if (result)
        {
            UIPlayManage.instance.SetCoins(PlayerData.coins);
            PlayerData.SetCurUseActor(m_actorRelive.actorType);
            GameAttribute.gameAttribute.SetUseActor(m_actorRelive.actorType);
            GameAttribute.gameAttribute.isRelive = true;
            SoundManager.instance.PlayingSound("success");
        }
        else
        {
            if (UIPlayManage.instance)
            {
                Invoke("donbuyrelive", 0.1f);
            }
        }
    }

    /// <summary>
    /// Only asks for confirmation; BuyCallBack does the charging. Actors priced in neither coins
    /// nor diamonds get no dialog.
    /// </summary>
    void OnBuyActor(GameObject obj)
    {
        SoundManager.instance.PlayingSound("ok");
        ActorSaveData info = PlayerData.m_actorListInfo[(int)m_actorRelive.actorType];
        ActorAttribute attribute = PlayerData.GetActorInfoByType(m_actorRelive.actorType);
        string buyMsg = string.Empty;
        if (attribute.m_buyType == CostType.Cost_Type_Coins)
        {
            buyMsg = string.Format(Localization.Get("coinBuy"), Localization.Get(attribute.m_name), attribute.m_buyCost);
        }
        else if (attribute.m_buyType == CostType.Cost_Type_Diamond)
        {
            buyMsg = string.Format(Localization.Get("diamondBuy"), Localization.Get(attribute.m_name), attribute.m_buyCost);
        }
        if (buyMsg != string.Empty)
        {
            UIMessageBox.instance.ShowMessageBoxOKCancel(buyMsg, "text_ok", "text_cancel", BuyCallBack);
        }
    }
    /// <summary>
    /// Re-reads the unlock flag, so confirming again for an already unlocked actor charges nothing.
    /// </summary>
    void BuyCallBack()
    {
        ActorSaveData info = PlayerData.m_actorListInfo[(int)m_actorRelive.actorType];
        ActorAttribute attribute = PlayerData.GetActorInfoByType(m_actorRelive.actorType);
        if (!info.isUnlock)
        {
            bool result = PlayerData.TakeCost(attribute.m_buyType, attribute.m_buyCost);
            if (result)
            {
                m_actorRelive.isUnlock = true;
                PlayerData.SetActorIsUnlock(m_actorRelive.actorType, true);

                // Stops at the first locked actor; i reaches 4 only when all four are unlocked,
                // and then the share screen runs first and opens the level-up screen through its
                // callback.
                int i = 0;
                for (; i < 4; i++)
                {
                    if (!PlayerData.m_actorListInfo[i].isUnlock)
                    {
                        break;
                    }
                }
                if (i >= 4)
                {
                    UIPlayManage.instance.m_shareUI.SetInfo(4, ShowLevelUI);
                }
                else
                {
                    ShowLevelUI();
                }
                UIJumpText.instance.ShowJumpText(Localization.Get("buySuccess"), Color.red, 2.0f);
            }
            else
            {
                if (UIPlayManage.instance)
                {
                    if (attribute.m_buyType == CostType.Cost_Type_Diamond)
                    {
                        // The diamond shortfall picks the offered pack: up to 55 gives Pay5RMB, up
                        // to 122 gives Pay10RMB, anything above gives Pay15RMB. Example: a price
                        // of 200 with 100 held leaves 100, which picks the middle pack. Failed
                        // coin purchases open nothing.
                        int cost = attribute.m_buyCost - PlayerData.diamond;

                        if (cost <= 55)
                        {
                            // Invoke finds methods by name, so the three Pay method names must
                            // match these strings.
                            Invoke("Pay5RMB", 0.1f);
                        }
                        else if (cost <= 122)
                        {
                            Invoke("Pay10RMB", 0.1f);
                        }
                        else
                        {
                            Invoke("Pay15RMB", 0.1f);
                        }
                    }
                }
            }
        }
    }

    void Pay5RMB()
    {
        diamondpanel.Pay5MB(false);
    }
    void Pay10RMB()
    {
        diamondpanel.Pay10MB(false);
    }
    void Pay15RMB()
    {
        diamondpanel.Pay15MB(false);
    }
    /// <summary>
    /// Uses m_actorRelive as it is when this runs, which after the share screen is whatever
    /// SetTimeUse last set.
    /// </summary>
    void ShowLevelUI()
    {
        UIPlayManage.instance.ShowLevelupUI(true);
        UIPlayManage.instance.m_LevelupUI.SetActor(m_actorRelive.actorType);
    }


    private class RelayCost
    {
        public CostType m_costType;
        public int m_cost;
    }
}
