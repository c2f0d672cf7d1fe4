/*
 * Drives one equipment card in the dress-up screen. It shows an item's properties, its owned count
 * and either a price or material progress, and it handles buying, trying on, wearing, removing and
 * crafting the item. SetEquipInfo sets the item id and type that every other method reads.
 * RefreshEquipNum caches the owned count in m_equipNum, which RefreshIcon and OnDress use to
 * decide whether the item is owned. Clicking the icon calls OnDress, which either toggles a try-on
 * or wears and removes the item while moving counts between slot and pack. The Item_Type_Max type
 * is handled as the hat slot throughout.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipPanel : MonoBehaviour {
    
    public GameObject m_funcDesc1;
    public GameObject m_funcDesc2;
    public GameObject m_funcDesc3;

    public GameObject m_equipBack;
    public GameObject m_equipIcon;
    public GameObject m_num;
    public GameObject m_warm;
    public GameObject m_spriteEquip;
    public GameObject m_flipPanel;
    public GameObject m_stuffBack;

    public UIEventListener m_buyEquip;
    public UILabel m_numPer;
    public UILabel m_txtPrice;
    public UISprite m_stuffIcon;
    public UISprite m_goldIcon;

    /// <summary>
    /// Set by SetEquipInfo; every lookup in this class uses it.
    /// </summary>
    [HideInInspector]
    public int m_equipID;

    /// <summary>
    /// Passed to RemoveOnFinished when the flip tween is reset.
    /// </summary>
    EventDelegate m_eventDelegate;
    ItemType m_equipType;
    /// <summary>
    /// Owned count cached by RefreshEquipNum; it goes stale after any pack change until that method
    /// runs again.
    /// </summary>
    int m_equipNum;
    /// <summary>
    /// Result of IsCanMerge, read by OnMerge; it stays false until IsCanMerge finds all required
    /// materials.
    /// </summary>
    bool m_isMerge = false;
	// Use this for initialization
	void Start () {
        
        UIEventListener.Get(m_equipIcon).onClick = OnDress;
        m_buyEquip.onClick = OnBuyEquip;
	    
        ShowEquipUI(true);
	}
    void OnBuyEquip(GameObject obj)
    {
        SoundManager.instance.PlayingSound("ok");
        ActorSaveData actor =  PlayerData.GetSelectActor();
        // A locked actor cannot buy: the warning is shown and BuyEquip is never called.
        if (!actor.isUnlock)
        {
            UIJumpText.instance.ShowJumpText(Localization.Get("unlockDress"));
            return;
        }
        //购买装备
        ItemInfo ii =  PlayerData.BuyEquip(m_equipID);
        // BuyEquip returns null when the purchase does not go through, and the else branch treats
        // that as a lack of currency.
        if (ii != null)
        {
            //如果该装备试穿上了则提示并穿上
            if (actor.tryOnCloth == m_equipID || actor.tryOnHat == m_equipID || actor.tryOnOrnament == m_equipID)
            {
                // Reports the purchase to Umeng analytics under the item type's name, with the
                // values 1 and 1.
                Umeng.GA.Buy(m_equipType.ToString(),1,1);
                //穿上装备
                if (m_equipType == ItemType.Item_Type_Max)
                {
                    PlayerData.SetActorHat(actor.actorType, m_equipID);
                }
                else if (m_equipType == ItemType.Item_Type_Clothes)
                {
                    PlayerData.SetActorCloth(actor.actorType, m_equipID);
                }
                else if (m_equipType == ItemType.Item_Type_Ornament)
                {
                    PlayerData.SetActorOrnament(actor.actorType, m_equipID);
                }
            }
            //如果该装备没试穿
            else
            {
                //添加购买得到的物品
                PlayerData.SetPackItem(ii.m_type, m_equipID,1);
            }
            
            UIJumpText.instance.ShowJumpText(Localization.Get("buySuccess"));
            UIManage.instance.UpdateAssets();
            
            //更新装备个数
            RefreshEquipNum();
            // RefreshEquipNum runs first because RefreshIcon decides from m_equipNum whether to
            // show the buy button.
            RefreshIcon();
        }
        else
        {
            //金币不足 弹出购买框
            ItemInfo info = ItemData.GetItemInfoByID(m_equipID);
            if (info != null)
            {
                // The payment dialog is chosen by the item's cost type: money calls Pay15MB, and
                // any other type calls the diamond panel's Pay10MB.
                if (info.m_buyType == CostType.Cost_Type_Money)
                {
                    UIManage.Pay15MB(false);
                }
                else
                {
                    diamondpanel.Pay10MB(false);
                }
            }
        }
    }
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Binds the card to an item and fills up to three property lines. Each property slot at or
    /// above 0 takes its tip from GetItemTip at the same index, so the list needs an entry for
    /// every such slot; a slot below 0 leaves its line blank.
    /// </summary>
    public void SetEquipInfo(ItemInfo info)
    {
        m_equipID = info.m_id;
        m_equipType = info.m_type; 
        UILabel func1 = m_funcDesc1.GetComponent<UILabel>();
        func1.text = string.Empty;

        UILabel func2 = m_funcDesc2.GetComponent<UILabel>();
        func2.text = string.Empty;

        UILabel func3 = m_funcDesc3.GetComponent<UILabel>();
        func3.text = string.Empty;

        List<string> tips= ItemData.GetItemTip(info);
        if (info.m_propery1 >=0)
            func1.text = "[000000]"+ tips[0];
        if (info.m_propery2 >= 0)
            func2.text = "[000000]" + tips[1];
        if (info.m_propery3 >= 0)
            func3.text = "[000000]" + tips[2];

        RefreshEquipNum();
    }
    /// <summary>
    /// Reads the pack count for this type and id into m_equipNum, using 0 when the pack has no
    /// entry, and shows it as ×N.
    /// </summary>
    public void RefreshEquipNum()
    {
        UILabel num = m_num.GetComponent<UILabel>();
        PackageItem pi = PlayerData.GetPackItem(m_equipType, m_equipID);
        m_equipNum = 0;
        if (pi != null)
        {
            m_equipNum = pi.itemNum;
        }
        num.text = "[000000]×"+m_equipNum+"[-]";
    }
    /// <summary>
    /// 更新 图标 拥有数量 和玩家穿着方式
    /// </summary>
    public void RefreshIcon()
    {
        // 得到当前装备 玩家
        ItemInfo ii = ItemData.GetItemInfoByID(m_equipID);
        // ii and actor are dereferenced below without a check, so m_equipID needs an ItemInfo and
        // an actor must be selected.
        ActorSaveData actor = PlayerData.GetSelectActor();

        // Everything is first reset to the owned layout; the unowned branch below turns the price
        // and material parts back on.
        m_buyEquip.gameObject.SetActive(false);
        m_goldIcon.gameObject.SetActive(false);
        m_stuffBack.SetActive(false);
        m_num.SetActive(true);

        //如果该装备没有  没有穿着
        if (m_equipNum <= 0 && actor.hat != m_equipID && actor.ornament != m_equipID && actor.cloth != m_equipID)
        {
            // Taken when none are owned and the selected actor wears this id in no slot, e.g.
            // count 0 while hat, cloth and ornament all hold other ids.
            m_num.SetActive(false);
            m_stuffBack.SetActive(true);
            m_buyEquip.gameObject.SetActive(true);
            m_goldIcon.gameObject.SetActive(true);

            m_goldIcon.spriteName = PlayerData.GetCostIcon(ii.m_buyType);
            m_txtPrice.text = string.Format("{0}", ii.m_buyCost);

            MergeInfo mi = MergeItemData.GetMergeInfoByItemID(m_equipID);

            // An item with no recipe shows no material count.
            if (mi != null)
            {
                PackageItem pi = PlayerData.GetPackItem(ItemType.Item_Type_Stuff, mi.m_stuffID1);
                int haveNum = 0;
                if (pi != null)
                    haveNum = pi.itemNum;
                // Shows progress on the first material only, e.g. 3 owned of 5 needed reads 3/5.
                m_numPer.text = string.Format("{0}/{1}", haveNum, mi.m_stuffNum1);
            }
        }

        UISprite spriteEquip = m_equipIcon.GetComponent<UISprite>();
        // Actor_Type_Max and Tutu use m_icon; every other actor uses m_icon1.
        if (PlayerData.m_selectActor == ActorType.Actor_Type_Max || PlayerData.m_selectActor == ActorType.Actor_Type_Tutu)
        {
            spriteEquip.spriteName = ii.m_icon;
        }
        else
        {
            spriteEquip.spriteName = ii.m_icon1;
        }
    }
    public void OnBtnMetal(GameObject obj)
    {
        SoundManager.instance.PlayingSound("ok");
    }
    private void OnMetalCallBack()
    {
    }
    public void OnBtnBack(GameObject obj)
    {
        SoundManager.instance.PlayingSound("back");
    }
    /// <summary>
    /// Removes m_eventDelegate from the flip tween and sets the tween's from and to values from the
    /// vectors (0,0,0) and (0,-90,0), converted into this transform's local space. It then runs the
    /// tween over 0.5 seconds and shows the equipment sprite again.
    /// </summary>
    private void OnBackCallBack()
    {
        TweenRotation rotate = m_flipPanel.GetComponent<TweenRotation>();
        rotate.RemoveOnFinished(m_eventDelegate);
        rotate.from = transform.InverseTransformDirection(0, 0, 0);
        rotate.to = transform.InverseTransformDirection(0, -90, 0);
        rotate.duration = 0.5f;
        rotate.Toggle();
        ShowEquipUI(true);
    }

    /// <summary>
    /// Adds one to the owned count when m_isMerge is set. This method neither checks nor removes
    /// materials itself, so IsCanMerge must run first for a current answer.
    /// </summary>
    void OnMerge(GameObject obj)
    {
        string info = string.Empty;
        SoundManager.instance.PlayingSound("ok");
        if (m_isMerge)
        {
            ItemInfo ii = ItemData.GetItemInfoByID(m_equipID);
            PackageItem pi = PlayerData.GetPackItem(m_equipType, m_equipID);
            int num = 0;
            if (pi != null)
                num = pi.itemNum;

            info = string.Format(Localization.Get("mergeSuc"), Localization.Get(ii.m_name));
            SoundManager.instance.PlayingSound("success");
            PlayerData.SetPackItem(ii.m_type, m_equipID, num + 1);

            RefreshEquipNum();
        }
        else
        {
            ItemInfo ii = ItemData.GetItemInfoByID(m_equipID);
            info = string.Format(Localization.Get("mergeFail"), Localization.Get(ii.m_name));
        }
        UIJumpText.instance.ShowJumpText(info);
        Debug.Log("OnMerge equip id:" + m_equipID);
    }
    void OnDress(GameObject obj)
    {
        ActorSaveData actor =  PlayerData.GetSelectActor();
        SoundManager.instance.PlayingSound("ok");
        if (actor != null)
        {
            //是否佩戴或试穿
            if (!actor.isUnlock || m_equipNum <= 0 
                && actor.hat != m_equipID 
                && actor.ornament != m_equipID 
                && actor.cloth != m_equipID)
            {
                // Reached when the actor is locked, or when none are owned and the id is worn in
                // no slot, because && binds tighter than ||; e.g. an unlocked actor owning 2 goes
                // to PutOnEquip.
                TryOnEquip(actor);
            }
            else
            {
                PutOnEquip(actor);
            }

            // Wearing moves counts between slot and pack, so the cached count is refreshed.
            RefreshEquipNum();
        }
        // Runs even when no actor is selected.
        UISelectDress.instance.RefreshDressUI();
    }
    /// <summary>
    /// Toggles a try-on in the slot for m_equipType. If a different item is being tried on, it is
    /// replaced by this id; a repeat click reverts the slot to the worn item. The hat and clothes
    /// branches also push the result to the actor model.
    /// </summary>
    private void TryOnEquip(ActorSaveData actor)
    {
        // Stays -1 for any type without a slot branch.
        int lastEquipID = -1;

        if (m_equipType == ItemType.Item_Type_Max)
        {
            lastEquipID = actor.tryOnHat;
            if (actor.tryOnHat != m_equipID)
            {
                SoundManager.instance.PlayingSound("success");
                actor.tryOnHat = m_equipID;
            }
            else
            {
                actor.tryOnHat = actor.hat;
            }
            PlayerData.SetActorHatModel((int)actor.actorType, actor.tryOnHat);
        }
        else if (m_equipType == ItemType.Item_Type_Clothes)
        {
                lastEquipID = actor.tryOnCloth;
            if (actor.tryOnCloth != m_equipID)
            {
                SoundManager.instance.PlayingSound("success");
                actor.tryOnCloth = m_equipID;
            }
            else
            {
                actor.tryOnCloth = actor.cloth;
            }
            PlayerData.SetActorBodyModel((int)actor.actorType, actor.tryOnCloth);
        }
        else if (m_equipType == ItemType.Item_Type_Ornament)
        {
            lastEquipID = actor.tryOnOrnament;
            if (actor.tryOnOrnament != m_equipID)
            {
                SoundManager.instance.PlayingSound("success");
                actor.tryOnOrnament = m_equipID;
            }
            else
            {
                actor.tryOnOrnament = actor.ornament;
            }
        }

        //如果试穿的不同
        if (m_equipID != lastEquipID)
        {
            // Shown only on a new try-on: after a repeat click lastEquipID equals m_equipID, so
            // reverting gives no tip.
            string tip = string.Empty;
            ItemInfo ii = ItemData.GetItemInfoByID(m_equipID);
            tip += Localization.Get("tryonsuc");

            tip = string.Format(tip, Localization.Get(ii.m_name));
            UIJumpText.instance.ShowJumpText(tip);
            SoundManager.instance.PlayingSound("success");
        }
    }
    /// <summary>
    /// Wears this item or takes it off. If the slot holds another id, or holds this id while a
    /// different try-on is active, the worn item goes back to the pack, this item's count drops by
    /// one and the slot takes this id. Otherwise the worn item goes back to the pack and the slot
    /// is set to -1.
    /// </summary>
    private void PutOnEquip(ActorSaveData actor)
    {
        int lastEquipID = -1;
        if (m_equipType == ItemType.Item_Type_Max)
        {
            lastEquipID = actor.hat;
            if (actor.hat != m_equipID || actor.hat != actor.tryOnHat)
            {
                SoundManager.instance.PlayingSound("success");
                //穿上操作
                //还原原本佩戴的装备
                PackageItem pi = PlayerData.GetPackItem(m_equipType, actor.hat);
                if (pi != null)
                {
                    // SetPackItem is given the new total, so the pack count is read and raised by
                    // one; with no pack entry the total starts at 1.
                    PlayerData.SetPackItem(m_equipType, actor.hat, pi.itemNum + 1);
                    // The list card for the returned item is refreshed only when the item already
                    // had a pack entry.
                    UISelectDress.instance.RefreshEquipNumByID(actor.hat);
                }
                else
                {
                    PlayerData.SetPackItem(m_equipType, actor.hat, 1);
                }
                
                //减少现在佩戴的装备
                pi = PlayerData.GetPackItem(m_equipType, m_equipID);
                if (pi != null)
                {
                    PlayerData.SetPackItem(m_equipType, m_equipID, pi.itemNum - 1);
                }

                //设置帽子
                PlayerData.SetActorHat(actor.actorType, m_equipID); 
                
            }
            else
            {
                //脱帽子
                PackageItem pi = PlayerData.GetPackItem(m_equipType, actor.hat);
                if (pi != null)
                {
                    PlayerData.SetPackItem(m_equipType, actor.hat, pi.itemNum + 1);
                }
                else
                {
                    PlayerData.SetPackItem(m_equipType, actor.hat, 1);
                }
                PlayerData.SetActorHat(actor.actorType, -1);
            }
            PlayerData.SetActorHatModel((int)actor.actorType, actor.hat);
        }
        else if (m_equipType == ItemType.Item_Type_Clothes)
        {
            lastEquipID = actor.cloth;
            //没穿
            if (actor.cloth != m_equipID || actor.cloth != actor.tryOnCloth)
            {
                SoundManager.instance.PlayingSound("success");
                PackageItem pi = PlayerData.GetPackItem(m_equipType, actor.cloth);
                if (pi != null)
                {
                    PlayerData.SetPackItem(m_equipType, actor.cloth, pi.itemNum + 1);
                    UISelectDress.instance.RefreshEquipNumByID(actor.cloth);
                }
                else
                {
                    PlayerData.SetPackItem(m_equipType, actor.cloth, 1);
                }

                pi = PlayerData.GetPackItem(m_equipType, m_equipID);
                if (pi != null)
                {
                    PlayerData.SetPackItem(m_equipType, m_equipID, pi.itemNum - 1);
                }
                PlayerData.SetActorCloth(actor.actorType, m_equipID);
            }
            //脱下来
            else
            {
                //脱衣服
                PackageItem pi = PlayerData.GetPackItem(m_equipType, actor.cloth);
                if (pi != null)
                {
                    PlayerData.SetPackItem(m_equipType, actor.cloth, pi.itemNum + 1);
                }
                else
                {
                    PlayerData.SetPackItem(m_equipType, actor.cloth, 1);
                }
                PlayerData.SetActorCloth(actor.actorType, -1);
            }
            PlayerData.SetActorBodyModel((int)actor.actorType, actor.cloth);
        }
        else if (m_equipType == ItemType.Item_Type_Ornament)
        {
            lastEquipID = actor.ornament;
            if (actor.ornament != m_equipID || actor.ornament != actor.tryOnOrnament)
            {
                SoundManager.instance.PlayingSound("success");
                PackageItem pi = PlayerData.GetPackItem(m_equipType, actor.ornament);
                if (pi != null)
                {
                    PlayerData.SetPackItem(m_equipType, actor.ornament, pi.itemNum + 1);
                    UISelectDress.instance.RefreshEquipNumByID(actor.ornament);
                }
                else
                {
                    PlayerData.SetPackItem(m_equipType, actor.ornament, 1);
                }

                pi = PlayerData.GetPackItem(m_equipType, m_equipID);
                if (pi != null)
                {
                    PlayerData.SetPackItem(m_equipType, m_equipID, pi.itemNum - 1);
                }
                PlayerData.SetActorOrnament(actor.actorType, m_equipID);
            }
            else
            {
                //脱首饰
                PackageItem pi = PlayerData.GetPackItem(m_equipType, actor.ornament);
                if (pi != null)
                {
                    PlayerData.SetPackItem(m_equipType, actor.ornament, pi.itemNum + 1);
                }
                else
                {
                    PlayerData.SetPackItem(m_equipType, actor.ornament, 1);
                }
                PlayerData.SetActorOrnament(actor.actorType, -1);
            }
        }

        //如果穿的不同
        if (m_equipID != lastEquipID)
        {
            // The tip is built by appending format text and formatting the whole string each time.
            // Earlier placeholders are already filled, so each call fills only the newly added
            // {0}: first the name, then each property's value.
            string tip = string.Empty;
            ItemInfo ii = ItemData.GetItemInfoByID(m_equipID);
            tip += Localization.Get("dresssuc");

            tip = string.Format(tip, Localization.Get(ii.m_name));
            tip += "\n";
            // The first property is shown when the item has one (a negative property means none);
            // the second and third only when their value is above 0.
            if (ii.m_propery1 >= 0)
            {
                tip += Localization.Get(ItemData.strPropertyType[(int)ii.m_propery1]);
                tip = string.Format(tip, ii.m_properyValue1);
            }
            if (ii.m_properyValue2 > 0)
            {
                tip += "\n";
                tip += Localization.Get(ItemData.strPropertyType[(int)ii.m_propery2]);
                tip = string.Format(tip, ii.m_properyValue2);
            }
            if (ii.m_properyValue3 > 0)
            {
                tip += "\n";
                tip += Localization.Get(ItemData.strPropertyType[(int)ii.m_propery3]);
                tip = string.Format(tip, ii.m_properyValue3);
            }
            UIJumpText.instance.ShowJumpText(tip);
            SoundManager.instance.PlayingSound("success");
        }
    }

    /// <summary>
    /// ShowEquipUI and ShowStuffUI toggle the same sprite in opposite senses, and CloseUI hides it.
    /// </summary>
    private void ShowEquipUI(bool bShow)
    {
        m_spriteEquip.SetActive(bShow);
    }
    private void ShowStuffUI(bool bShow)
    {
        m_spriteEquip.SetActive(!bShow);
    }
    private void CloseUI()
    {
        m_spriteEquip.SetActive(false);
    }
    /// <summary>
    /// 是否能够合成
    /// </summary>
    public void IsCanMerge()
    {
        // Starts true and is cleared by the first failed check. The first material must be owned
        // in its required amount; the second and third are checked only when their id is above 0.
        // An item with no recipe also gives false.
        m_isMerge = true;

        MergeInfo mi = MergeItemData.GetMergeInfoByItemID(m_equipID);
        if (mi != null)
        {
            PackageItem pi = PlayerData.GetPackItem(ItemType.Item_Type_Stuff, mi.m_stuffID1);
            if (pi == null || pi.itemNum < mi.m_stuffNum1)
            {
                m_isMerge = false;
            }
            else
            {
                pi = PlayerData.GetPackItem(ItemType.Item_Type_Stuff, mi.m_stuffID2);
                if (mi.m_stuffID2 > 0 && (pi == null || pi.itemNum < mi.m_stuffNum2))
                {
                    m_isMerge = false;
                }
                else
                {
                    pi = PlayerData.GetPackItem(ItemType.Item_Type_Stuff, mi.m_stuffID3);
                    if (mi.m_stuffID3 > 0 && (pi == null || pi.itemNum < mi.m_stuffNum3))
                    {
                        m_isMerge = false;
                    }
                    else
                    {

                    }
                }
            }
        }
        else
        {
            m_isMerge = false;
        }

    }

    /// <summary>
    /// Crafts as many copies as the materials allow. Each pass checks the three materials as
    /// IsCanMerge does, adds one to the owned count and subtracts each material's amount. The first
    /// shortage breaks out of the loop, and with no recipe the loop ends after one pass. E.g. a
    /// recipe needing 2 of one material, with 5 owned, crafts 2 copies and leaves 1.
    /// </summary>
    public void AutoMerge()
    {
        MergeInfo mi = MergeItemData.GetMergeInfoByItemID(m_equipID);
        PackageItem equipItem = PlayerData.GetPackItem(m_equipType, m_equipID);

        do
        {
            if (mi != null)
            {
                bool flag = true;
                PackageItem pi = PlayerData.GetPackItem(ItemType.Item_Type_Stuff, mi.m_stuffID1);
                PackageItem pi2 = PlayerData.GetPackItem(ItemType.Item_Type_Stuff, mi.m_stuffID2);
                PackageItem pi3 = PlayerData.GetPackItem(ItemType.Item_Type_Stuff, mi.m_stuffID3);
                if (pi == null || pi.itemNum < mi.m_stuffNum1)
                {
                    flag = false;
                    break;
                }
                if (mi.m_stuffID2 > 0)
                {
                    if (pi2 == null || pi2.itemNum < mi.m_stuffNum2)
                    {
                        flag = false;
                        break;
                    }
                }
                if (mi.m_stuffID3 > 0)
                {
                    if (pi3 == null || pi3.itemNum < mi.m_stuffNum3)
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag == true)
                {
                    int hasNum = 0;
                    equipItem = PlayerData.GetPackItem(m_equipType, m_equipID);
                    if (equipItem != null)
                        hasNum = equipItem.itemNum;
                    PlayerData.SetPackItem(m_equipType, m_equipID, hasNum + 1);
                    pi.itemNum -= mi.m_stuffNum1;
                    PlayerData.SetPackItem(ItemType.Item_Type_Stuff, pi.itemID, pi.itemNum);
                    if (pi2 != null)
                    {
                        pi2.itemNum -= mi.m_stuffNum2;
                        PlayerData.SetPackItem(ItemType.Item_Type_Stuff, pi2.itemID, pi2.itemNum);
                    }
                    if (pi3 != null)
                    {
                        pi3.itemNum -= mi.m_stuffNum3;
                        PlayerData.SetPackItem(ItemType.Item_Type_Stuff, pi3.itemID, pi3.itemNum);
                    }
                }
            }
        } while (mi != null);
        // Runs after any exit from the loop, including a shortage on the first pass.
        RefreshEquipNum();
    }
}
