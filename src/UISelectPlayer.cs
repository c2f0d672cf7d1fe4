/*
 * Runs the character selection screen. It shows the selected actor's name, level, description,
 * skill tips and health, and shows start, dress and level-up buttons for unlocked actors or a buy
 * button for locked ones. Buying goes through a confirm box into BuyCallBack, which charges the
 * price or, for a diamond shortfall, opens a payment tier. Before a game starts, IsHaveTryOnEquip
 * checks whether clothes or a hat are being tried on; if so, a dialog offers OnBuyEquip or
 * OnEnterGame. Update keeps a click cooldown, and FixedUpdate shakes the start and buy buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISelectPlayer : MonoBehaviour
{
    public GameObject m_txtActorName;
    public UILabel m_txtActorLv;
    public UILabel m_txtDesc;
    public UILabel m_txtDesc1;

    public GameObject m_btnShop;
    public GameObject m_btnDress;
    public GameObject m_btnReward;
    public GameObject m_btnLvUp;
    public GameObject m_btnItem;
    public GameObject m_btnBuy;
    public GameObject m_btnBack;

    public GameObject m_btnGiftbag;

    public GameObject m_btnGameStart;


    public HpPanel m_hp;

    float m_clickEclipse = 0f;  // 防止玩家连续点击，做一个1秒的冷却

    public GameObject m_pkking;

    /// <summary>
    /// m_time measures the 2 s shake period and m_shakeTime the 0.4 s that each shake lasts; both
    /// advance in FixedUpdate.
    /// </summary>
    private float m_time = 0f;
    private float m_shakeTime = 0f;
    /// <summary>
    /// IsHaveTryOnEquip writes this before its dialog opens, and OnBuyEquip checks it against the
    /// player's diamonds.
    /// </summary>
    private int m_tryOnCost = 0;    // the try-on offer's total in diamonds
    // Use this for initialization
    void Start()
    {

        UIEventListener.Get(m_btnGameStart).onClick = OnGameStart;
        UIEventListener.Get(m_btnShop).onClick = OnShop;
        UIEventListener.Get(m_btnLvUp).onClick = OnLevelUp;
        UIEventListener.Get(m_btnBuy).onClick = OnBuy;
        UIEventListener.Get(m_btnItem).onClick = OnItem;
        UIEventListener.Get(m_btnDress).onClick = OnDressUp;
        UIEventListener.Get(m_btnReward).onClick = OnReward;
        UIEventListener.Get(m_btnBack).onClick = OnBack;
        UIEventListener.Get(m_btnGiftbag).onClick = OnGiftBag;

        UIManage.instance.UpdateAssets();
        UpdateSelActorInfo();
    }

    void OnEnable()
    {
        // Each enable fades the panel in from 0 to 1 over 0.5 s; OnDisable runs the reverse fade.
        UIWidget uiwidget = GetComponent<UIWidget>();
        uiwidget.alpha = 0;
        TweenAlpha Tween = TweenAlpha.Begin(this.gameObject, 0.5f, 1f);
        Tween.from = 0;
    }

    void OnDisable()
    {
        UIWidget uiwidget = GetComponent<UIWidget>();
        uiwidget.alpha = 1;
        TweenAlpha Tween = TweenAlpha.Begin(this.gameObject, 0.5f, 0f);
        Tween.from = 1;
    }

    void OnReturn()
    {
        // Clicks are ignored while an actor change is in progress, the same guard used by
        // OnReward, OnItem, OnShop, OnDressUp and OnBuy.
        if (UIManage.instance.GetIsChangeActor())
            return;
        SoundManager.instance.PlayingSound("back");
        UIManage.instance.ShowWelcome();
    }

    // Update is called once per frame
    void Update()
    {
        // The cooldown counts down each frame and is pinned at zero once used up. Only OnBuy sets
        // it, and both OnBuy and OnLevelUp ignore clicks while it is positive.
        if (m_clickEclipse > 0f)
        {
            m_clickEclipse -= Time.deltaTime;
        }
        else
        {
            m_clickEclipse = 0f;
        }
    }

    void FixedUpdate()
    {
        // Every 2 s the visible start and buy buttons restart their rotation tween. After 0.4 s
        // the else branch snaps them back to no rotation and disables the tween. m_time does not
        // advance on the step that resets it.
        if (m_time >= 2f)
        {
            m_time = 0;
            if (m_btnGameStart.activeSelf)
            {
                m_btnGameStart.GetComponent<TweenRotation>().ResetToBeginning();
                m_btnGameStart.GetComponent<TweenRotation>().enabled = true;
            }
            if (m_btnBuy.activeSelf)
            {
                m_btnBuy.GetComponent<TweenRotation>().ResetToBeginning();
                m_btnBuy.GetComponent<TweenRotation>().enabled = true;
            }
            m_shakeTime = 0.4f;
        }
        else
        {
            m_time += Time.deltaTime;

            if (m_shakeTime > 0f)
            {
                m_shakeTime -= Time.deltaTime;
            }
            else
            {
                m_shakeTime = 0f;
                if (m_btnGameStart.activeSelf)
                {
                    m_btnGameStart.transform.localRotation = Quaternion.identity;
                    m_btnGameStart.GetComponent<TweenRotation>().enabled = false;
                }
                if (m_btnBuy.activeSelf)
                {
                    m_btnBuy.transform.localRotation = Quaternion.identity;
                    m_btnBuy.GetComponent<TweenRotation>().enabled = false;
                }
            }
        }
    }

    public void UpdateSelActorInfo()
    {
        ActorSaveData info = PlayerData.GetSelectActor();
        ActorAttribute attri = ActorData.GetAttributeByTypeAndLv(info.actorType, info.level);
        if (attri != null)
        {
            // The name is a sprite whose name is built from the attribute's m_name.
            m_txtActorName.GetComponent<UISprite>().spriteName = string.Format("text_name_{0}", attri.m_name);
            m_txtActorLv.text = string.Format("lv {0}", attri.m_level);

            UILocalize uiLocal = m_txtDesc.GetComponent<UILocalize>();
            uiLocal.key = attri.m_tip1;
            uiLocal.value = Localization.Get(attri.m_tip1);

            // m_pkking is shown only for the Tutu actor.
            if (info.actorType == ActorType.Actor_Type_Tutu)
            {
                m_pkking.SetActive(true);
            }
            else
            {
                m_pkking.SetActive(false);
            }

            string tipText = string.Empty;
            List<string> labelInfo = ActorData.GetActorTip(attri);
            // Tips are joined with commas, so ["a","b","c"] gives "a,b,c". With no tips, the
            // localized default is used.
            for (int i = 0; i < labelInfo.Count; i++)
            {
                if (i != 0)
                {
                    tipText += ",";
                }
                tipText += labelInfo[i];
            }
            if (labelInfo.Count == 0)
            {
                tipText = Localization.Get("lala_tip");
            }

            if (attri != null)
            {
                m_hp.SetCurHp(attri.m_hp);
            }

            m_txtDesc1.GetComponent<UILabel>().text = tipText;

            // Unlocked actors get start, dress and level-up; locked ones get only the buy button.
            bool isShowContent = info.isUnlock;
            m_btnGameStart.SetActive(isShowContent);
            m_btnDress.SetActive(isShowContent);
            m_btnLvUp.SetActive(isShowContent);
            m_btnBuy.SetActive(!isShowContent);
            UIManage.instance.UpdateAssets();
        }
        else
        {
            // A missing table row leaves the screen unchanged and only logs the type and level.
            string label = string.Format("can't find the actor Info (type = {0},lv = {1}) from the table", info.actorType, info.level);
            Debug.Log(label);
        }
    }

    void OnGameStart(GameObject obj)
    {
        if (obj == m_btnGameStart)
        {
            // When try-on items are found, the dialog opened by IsHaveTryOnEquip decides between
            // buying and entering the game.
            if (!IsHaveTryOnEquip()) OnEnterGame();
        }
    }

    void OnEnterGame()
    {
        SoundManager.instance.PlayingSound("ok");
        UIManage.instance.ShowStartShop(true);
    }

    void OnReward(GameObject obj)
    {
        if (UIManage.instance.GetIsChangeActor())
            return;
        SoundManager.instance.PlayingSound("ok");

        UIManage.instance.ShowAchive();
        Debug.Log("Click Reward");
    }

    void OnLevelUp(GameObject obj)
    {
        if (m_clickEclipse > 0f) return;
        UIManage.instance.ShowLevelUp(true);
    }

    void BuyCallBack()
    {
        ActorSaveData info = PlayerData.GetSelectActor();
        ActorAttribute attri = PlayerData.GetCurActorInfo();
        if (!info.isUnlock)
        {
            // TakeCost reports whether the player could pay, and the actor is unlocked only on
            // success.
            bool isEnough = PlayerData.TakeCost(attri.m_buyType, attri.m_buyCost);
            if (isEnough)
            {
                PlayerData.SetActorIsUnlock(PlayerData.m_selectActor, true);
                UIManage.instance.UpdateActor();

                UIJumpText.instance.ShowJumpText(Localization.Get("buySuccess"), Color.red,2f, 35);


                // The share panel opens only when the first four entries of m_actorListInfo are
                // all unlocked; any locked one returns early.
                for (int i = 0; i < 4; i++)
                {
                    if (!PlayerData.m_actorListInfo[i].isUnlock)
                    {
                        return;
                    }
                }
                UIManage.instance.m_shareUI.gameObject.SetActive(true);
                UIManage.instance.m_shareUI.SetInfo(4, null);

            }
            else if(attri.m_buyType == CostType.Cost_Type_Diamond)
            {
                // The diamond shortfall picks the top-up tier: 55 or less uses Pay5RMB, up to 122
                // uses Pay10RMB, and anything above uses Pay15RMB. For example, a price of 200
                // with 100 diamonds leaves 100, so Pay10RMB runs. A coin shortfall does nothing
                // here.
                int needDiamond = attri.m_buyCost - PlayerData.diamond;
                if (needDiamond <= 55)
                {
                    Invoke("Pay5RMB", 0.1f);
                }
                else if (needDiamond <= 122)
                {
                    Invoke("Pay10RMB", 0.1f);
                }
                else
                {
                    Invoke("Pay15RMB", 0.1f);
                }
            }
        }
        else
        {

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

    void OnBuy(GameObject obj)
    {
        if (m_clickEclipse > 0f) return;
        if (UIManage.instance.GetIsChangeActor())
            return;
        // The cooldown starts before the button check, so any click here blocks buying and
        // levelling up for one second.
        m_clickEclipse = 1f;
        if (obj == m_btnBuy)
        {
            ActorSaveData info = PlayerData.GetSelectActor();
            ActorAttribute attri = PlayerData.GetCurActorInfo();
            if (!info.isUnlock)
            {
                string str = string.Empty;
                // The confirm text depends on the currency; both coin and diamond prices lead to
                // BuyCallBack when confirmed.
                if (attri.m_buyType == CostType.Cost_Type_Coin)
                {
                    str = string.Format(Localization.Get("coinBuy"), Localization.Get(attri.m_name), attri.m_buyCost);
                }
                else if (attri.m_buyType == CostType.Cost_Type_Diamond)
                {
                    str = string.Format(Localization.Get("diamondBuy"),Localization.Get(attri.m_name), attri.m_buyCost);
                }
                if (str != string.Empty)
                {
                    UIMessageBox.instance.ShowMessageBoxOKCancel(str, "text_ok", "text_cancel", BuyCallBack, null);
                }
                else if (attri.m_buyCost == 0)
                {
                    PlayerData.SetActorIsUnlock(PlayerData.m_selectActor, true);
                    SoundManager.instance.PlayingSound("success");
                    UIManage.instance.UpdateActor();
                }
            }
        }
    }

    void OnItem(GameObject obj)
    {
        if (UIManage.instance.GetIsChangeActor())
            return;
        SoundManager.instance.PlayingSound("ok");
        UIManage.instance.ShowItem();
        Debug.Log("Click Item");
    }

    void OnShop(GameObject obj)
    {
        if (UIManage.instance.GetIsChangeActor())
            return;
        SoundManager.instance.PlayingSound("ok");
        UIManage.instance.ShowShop();
        Debug.Log("Click Sprite");
    }

    void OnDressUp(GameObject obj)
    {
        if (UIManage.instance.GetIsChangeActor())
            return;
        SoundManager.instance.PlayingSound("ok");
        UIManage.instance.ShowSelectDress();
        Debug.Log("Click Dress Up");
    }

    void OnBack(GameObject obj)
    {
        OnReturn();
    }

    bool IsHaveTryOnEquip()
    {
        bool isHaveTryon = false;
        int cost = 0;

        ActorSaveData actorInfo = PlayerData.GetSelectActor();
        ItemInfo equipInfo = null;

        if (actorInfo != null)
        {
            // Each try-on slot counts only when it differs from the worn item. Coin prices are
            // converted to diamonds by integer division, so 500 coins at a rate of 10 costs 50 and
            // any remainder is dropped. Ornaments are not checked.
            if (actorInfo.tryOnCloth != actorInfo.cloth)
            {
                isHaveTryon = true;
                equipInfo = ItemData.GetItemInfoByID(actorInfo.tryOnCloth);
                int itemCost = equipInfo.m_buyCost;
                if (equipInfo.m_buyType == CostType.Cost_Type_Coin)
                    itemCost /= PlayerData.coinChangeDiamondRate;
                cost += itemCost;
            }

            if (actorInfo.tryOnHat != actorInfo.hat)
            {
                isHaveTryon = true;
                equipInfo = ItemData.GetItemInfoByID(actorInfo.tryOnHat);
                int itemCost = equipInfo.m_buyCost;
                if (equipInfo.m_buyType == CostType.Cost_Type_Coin)
                    itemCost /= PlayerData.coinChangeDiamondRate;
                cost += itemCost;
            }

            m_tryOnCost = cost;
            if (isHaveTryon)
            {
                // The full sum is shown as one diamond price; OnBuyEquip is the buy choice and
                // OnEnterGame the other.
                UIManage.instance.m_buyTryOnEquipUI.ShowBuyUI(CostType.Cost_Type_Diamond, cost, OnBuyEquip, OnEnterGame);
            }
        }
        return isHaveTryon;
    }

    void OnBuyEquip()
    {
        ActorSaveData actorInfo = PlayerData.GetSelectActor();
        if (actorInfo != null)
        {
            int isCanBuyClothRatio = -1;
            int isCanBuyHatRatio = -1;
            // All checks run before anything is bought, so an early return to the diamond shop
            // leaves the actor's gear and the pack unchanged.
            if (!PlayerData.IsCostEnough(CostType.Cost_Type_Diamond, m_tryOnCost))
            {
                UIManage.instance.ShowDiamondShop(true);
                return;
            }

            int tryOnCloth = actorInfo.tryOnCloth;
            int tryOnHat = actorInfo.tryOnHat;
            if (tryOnCloth != actorInfo.cloth)
            {
                isCanBuyClothRatio = PlayerData.IsBuyEquipEnough(tryOnCloth, true) ? 1 : 0;
                if (isCanBuyClothRatio == 0)
                {
                    ItemInfo info = ItemData.GetItemInfoByID(tryOnCloth);
                    UIManage.instance.ShowDiamondShop(true);
                    return;
                }
            }

            if(tryOnHat != actorInfo.hat)
            {
                isCanBuyHatRatio = PlayerData.IsBuyEquipEnough(tryOnHat,true) ? 1:0;
                if (isCanBuyHatRatio == 0)
                {
                    UIManage.instance.ShowDiamondShop(true);
                    return;
                }
            }

            // Buying an item first puts the currently worn one back into the pack, adding 1 to its
            // count or creating it with a count of 1.
            if (isCanBuyClothRatio == 1 && actorInfo.cloth != tryOnCloth)
            {
                PackageItem packItem = PlayerData.GetPackItem(ItemType.Item_Type_Clothes, actorInfo.cloth);
                if (packItem != null)
                {
                    PlayerData.SetPackItem(ItemType.Item_Type_Clothes, actorInfo.cloth, packItem.itemNum + 1);
                }
                else
                {
                    PlayerData.SetPackItem(ItemType.Item_Type_Clothes, actorInfo.cloth, 1);
                }
                PlayerData.BuyEquip(tryOnCloth, true);
            }

            if(isCanBuyHatRatio ==1 && actorInfo.hat != tryOnHat)
            {
                // Hats are stored under Item_Type_Max, the same type UISelectDress lists them
                // under.
                PackageItem hatPackItem = PlayerData.GetPackItem(ItemType.Item_Type_Max, actorInfo.hat);
                if (hatPackItem != null)
                {
                    PlayerData.SetPackItem(ItemType.Item_Type_Max, actorInfo.hat, hatPackItem.itemNum + 1);
                }
                else
                {
                    PlayerData.SetPackItem(ItemType.Item_Type_Max, actorInfo.hat, 1);
                }
                PlayerData.BuyEquip(tryOnHat, true);
            }

            UIManage.instance.UpdateAssets();
            UIJumpText.instance.ShowJumpText(Localization.Get("buySuccess"), new Color(), 2f, 35);

            // Both slots are then set to the try-on ids; for an unchanged slot this writes the
            // same id back.
            PlayerData.SetActorCloth(actorInfo.actorType, tryOnCloth);
            PlayerData.SetActorHat(actorInfo.actorType, tryOnHat);
        }
        // The game is entered after a purchase and also when no actor is selected, but not after
        // the diamond shop has been opened.
        OnEnterGame();
    }
    void OnGiftBag(GameObject obj)
    {
        UIManage.instance.ShowBigGift(true);
    }
}
