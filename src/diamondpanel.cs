/*
 * Handles paid purchases: each panel shows one DiamondInfo offer, and when its buy button is
 * clicked it asks Recharge to charge that offer's cost code. The offer's item and diamonds are
 * granted only when the callback receives that same code back. The static Pay5MB, Pay10MB and
 * Pay15MB entry points follow the same pattern without a panel, optionally behind an OK/Cancel
 * confirmation, and each grants a fixed amount of item 39. After a grant, the UI managers that
 * currently exist refresh their asset and item displays.
 */
using UnityEngine;

public class diamondpanel : MonoBehaviour {
	
	public GameObject m_txtTitle;
	public GameObject m_icon;
	public GameObject m_iconTitle;
	public GameObject m_txtGet;
	public GameObject m_txtExtra;
	public GameObject m_txtCost;
	public GameObject m_btnBuy;
	
	/// <summary>
	/// Set by SetDiamondInfo and read by OnBuy and the purchase callback, so SetDiamondInfo must
	/// run before the buy button is clicked.
	/// </summary>
	private DiamondInfo m_diamondinfo;
	
	// Use this for initialization
	void Start () {
	
		UIEventListener.Get(m_btnBuy).onClick = OnBuy;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetDiamondInfo(DiamondInfo di)
	{
		m_diamondinfo = di;
		
		m_txtTitle.GetComponent<UILabel>().text = Localization.Get(di.m_title);
		
		string str = string.Empty;
		// Builds the reward label as the count followed directly by the localized currency word;
		// for example, m_getNum 100 with a diamond target gives "100" plus the "diamond" text,
		// with no space between.
		if(di.m_targetType == CostType.Cost_Type_Diamond)
		{
			str = string.Format("{0}{1}",di.m_getNum, Localization.Get("diamond"));
		}else
		{
			str = string.Format("{0}{1}",di.m_getNum, Localization.Get("coin"));
		}
		
		m_txtGet.GetComponent<UILabel>().text = str;

        m_icon.GetComponent<UISprite>().spriteName = di.m_icon;
		
		ItemInfo ii = ItemData.GetItemInfoByID(di.m_itemID);
		str = string.Empty;
		// When no item matches m_itemID, the extra-reward label is cleared rather than left with
		// old text.
		if(ii != null)
			str = string.Format(Localization.Get("Diamondshop"), di.m_itemNum, Localization.Get(ii.m_name));
		m_txtExtra.GetComponent<UILabel>().text = str;
		m_txtCost.GetComponent<UILabel>().text = string.Format(Localization.Get("Diamondcost") , PlayerData.GetRMBFromCode(di.m_cost));
	}
	
	private void OnBuy(GameObject obj)
	{
		Recharge.instance.CallRecharge(m_diamondinfo.m_cost, PayDiamondRMBCallBack, null);
	}
	
	private bool PayDiamondRMBCallBack(string str)
	{
		// Accepts only a result string equal to the cost code sent in OnBuy, so cost 6 matches
		// only "6"; anything else grants nothing and returns false.
		if(str == string.Format("{0}",m_diamondinfo.m_cost))
		{
			//Add get item
			ItemRecord ir = new ItemRecord(m_diamondinfo.m_itemID, m_diamondinfo.m_itemNum);
			ItemData.AddItemToSaves(ir);
			
			PlayerData.diamond += m_diamondinfo.m_getNum;
			
			// The implicit bool check skips managers that are null or destroyed.
			if(UIManage.instance) UIManage.instance.UpdateAssets();
			if(UIManage.instance) UIManage.instance.UpdateItem();
			if(UIManage.instance) UIManage.instance.UpdateActor();
			if(UIPlayManage.instance) UIPlayManage.instance.UpdateAsset();
			if(UIPlayManage.instance) UIPlayManage.instance.UpdateItem();
			
			return true;
		}else
		{
			return false;
		}
	}

    public static bool PayDiamond15RMBCallBack(string str)
    {
        if (str == "8")
        {
            //Add get item
            ItemRecord ir = new ItemRecord(39, 188);
            ItemData.AddItemToSaves(ir);


            if (UIManage.instance) UIManage.instance.UpdateAssets();

            if (UIPlayManage.instance) UIPlayManage.instance.UpdateAsset();

            return true;
        }
        else
        {
            return false;
        }
    }



    public static bool PayDiamond10RMBCallBack(string str)
    {
        if (str == "7")
        {
            //Add get item
            ItemRecord ir = new ItemRecord(39, 122);
            ItemData.AddItemToSaves(ir);


            if (UIManage.instance) UIManage.instance.UpdateAssets();

            if (UIPlayManage.instance) UIPlayManage.instance.UpdateAsset();

            return true;
        }
        else
        {
            return false;
        }
    }

    public static void Pay5MB(bool direct = false)
    {
        // direct skips the confirmation box; otherwise payment starts only when OK is pressed.
        if (direct)
        {
            pay5mb();
        }
        else
        {
            UIMessageBox.instance.ShowMessageBoxOKCancel(Localization.Get("pay5mb"), "text_ok", "text_cancel", pay5mb, null);
        }
    }

    private static void pay5mb()
    {
        // Each private pay method pairs a code with a callback that accepts only that code: 5 and
        // "5" here, 7 and "7" in pay10mb, 8 and "8" in pay15mb.
        Recharge.instance.CallRecharge(5, PayDiamond5RMBCallBack, null);
    }

    public static void Pay10MB(bool direct = false)
    {
        if (direct)
        {
            pay10mb();
        }
        else
        {
            UIMessageBox.instance.ShowMessageBoxOKCancel(Localization.Get("pay10mb"), "text_ok", "text_cancel", pay10mb, null);
        }
    }

    private static void pay10mb()
    {
        Recharge.instance.CallRecharge(7, PayDiamond10RMBCallBack, null);
    }

    public static void Pay15MB(bool direct = false)
    {
        if (direct)
        {
            pay15mb();
        }
        else
        {
            UIMessageBox.instance.ShowMessageBoxOKCancel(Localization.Get("pay15mb"), "text_ok", "text_cancel", pay15mb, null);
        }
    }

    private static void pay15mb()
    {
        Recharge.instance.CallRecharge(8, PayDiamond15RMBCallBack, null);
    }

    public static bool PayDiamond5RMBCallBack(string str)
    {
        if (str == "5")
        {
            //Add get item
            ItemRecord ir = new ItemRecord(39, 55);
            ItemData.AddItemToSaves(ir);


            if (UIManage.instance) UIManage.instance.UpdateAssets();

            if (UIPlayManage.instance) UIPlayManage.instance.UpdateAsset();

            return true;
        }
        else
        {
            return false;
        }
    }

}
