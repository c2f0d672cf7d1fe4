/*
 * Offers the gift package stored as item 54, paid through Recharge. The get button starts the
 * payment with the item's price and OnRMBGiftBag as the callback. When the callback's string
 * matches the price, every drop of the package is resolved, saved and shown, and the UI refreshes.
 * FixedUpdate shakes the get button for 0.4 seconds every 2 seconds.
 */
using UnityEngine;

public class BigGift : MonoBehaviour
{
    public GameObject m_btnClose;
    public GameObject m_btnGet;

    private float m_time = 0;
    private float m_shakeTime = 0;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_btnClose).onClick = OnClose;
        UIEventListener.Get(m_btnGet).onClick = OnGet;

    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {
        if (m_time >= 2.0f)
        {
            m_time = 0.0f;
            m_btnGet.GetComponent<TweenRotation>().ResetToBeginning();
            m_btnGet.GetComponent<TweenRotation>().enabled = true;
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
                m_btnGet.transform.localRotation = Quaternion.identity;
                m_btnGet.GetComponent<TweenRotation>().enabled = false;
            }
        }
    }

    void OnClose(GameObject obj)
    {
        UIManage.instance.ShowBigGift(false);
    }

    void OnGet(GameObject obj)
    {
        // Only a gift package priced in RMB starts a payment; other item data makes the click do
        // nothing.
        ItemInfo info = ItemData.GetItemInfoByID(54);
        if (info != null)
        {
            if (info.m_type == ItemType.Item_Type_GiftPackage)
            {
                if (info.m_buyType == CostType.Cost_Type_RMB)
                {

                    Recharge.instance.CallRecharge(info.m_buyCost, OnRMBGiftBag);
                }
            }
        }
    }

    /// <summary>
    /// Grants only when str equals the price written as plain text, e.g. a price of 6 needs "6";
    /// returns true after granting and false in every other case.
    /// </summary>
    bool OnRMBGiftBag(string str)
    {
        ItemInfo info = ItemData.GetItemInfoByID(54);
        if (info != null)
        {
            if (info.m_type == ItemType.Item_Type_GiftPackage)
            {
                if (str == string.Format("{0}", info.m_buyCost))
                {
                    ItemRecord[] itemList = null;
                    itemList = new ItemRecord[info.m_dropItem.Length];
                    for (int i = 0; i < info.m_dropItem.Length; i++)
                    {
                        // Every drop id is resolved into an item record before any record is
                        // saved.
                        itemList[i] = DropData.GetDropItem(info.m_dropItem[i]);
                    }

                    foreach (ItemRecord ir in itemList)
                    {
                        ItemData.AddItemToSaves(ir);
                    }
                    UIMessageBox.instance.ShowMessageOK(Localization.Get(info.m_tip));
                    UIManage.instance.UpdateItem();
                    UIManage.instance.UpdateAssets();
					UIManage.instance.UpdateActor();
                    return true;
                }
                else
                {
                    return false;
                }

            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
}
