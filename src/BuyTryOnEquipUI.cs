/*
 * Shows a purchase prompt with a price and currency icon, and routes the player's choice to
 * callbacks supplied by the caller. ShowBuyUI stores the callbacks and shows the panel. The buy
 * and no-buy buttons each invoke their own callback and then hide the panel, while the close
 * button drops both callbacks without calling either. Other code reaches the panel through the
 * static instance that Awake sets.
 */
using UnityEngine;

public class BuyTryOnEquipUI : MonoBehaviour {

    public delegate void VoidDelegate();
    public UISprite m_goldIcon;
    public UILabel m_txtPrice;
    public UIEventListener m_BtnBuy;
    public UIEventListener m_BtnNoBuy;
    public UIEventListener m_BtnClose;
    
    VoidDelegate m_voidDefine = null;
    VoidDelegate m_voidCancel = null;
    int m_price = 0;
    public static BuyTryOnEquipUI instance = null;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        m_BtnClose.onClick = OnBtnCloseUI;
        m_BtnBuy.onClick = OnBtnBuyAndEnterGame;
        m_BtnNoBuy.onClick = OnBtnNoBuyAndEnterGame;
    }
    public void ShowBuyUI(CostType type, int price, VoidDelegate voidDefine = null, VoidDelegate voidCancel = null)
    {
        m_price = price;
        m_voidDefine = voidDefine;
        m_voidCancel = voidCancel;
        m_txtPrice.text = string.Format("{0}", price);
        m_goldIcon.spriteName = PlayerData.GetCostIcon(type);

        gameObject.SetActive(true);
    }
    void OnBtnBuyAndEnterGame(GameObject obj)
    {
        if (m_voidDefine != null)
        {
            // Cleared after the call so a later click cannot run it again before ShowBuyUI
            // supplies a new one.
            m_voidDefine();
            m_voidDefine = null;
        }
        gameObject.SetActive(false);
    }
    void OnBtnNoBuyAndEnterGame(GameObject obj)
    {
        if (m_voidCancel != null)
        {
            m_voidCancel();
            m_voidCancel = null;
        }
        gameObject.SetActive(false);
    }
    void OnBtnCloseUI(GameObject obj)
    {
        m_voidCancel = null;
        m_voidDefine = null;
        gameObject.SetActive(false);
    }
}
