/*
 * Loads the premium-currency shop table from the DiamondShop CSV into a static list of DiamondInfo
 * rows. The TYPE and TARGETYPE text columns are turned into DiaShopType and CostType values
 * through the name arrays below. Init must run before any lookup, and lookups scan the list in
 * order.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiamondInfo
{
    public int m_id;
    public string m_title;
    public DiaShopType m_type;
    public string m_icon;
    public int m_getNum;//获取的数量

    public int m_itemID;
    public int m_itemNum;

    public CostType m_targetType;
    public int m_cost;

    public int m_disCount;
}

public class DiamondData
{
    /// <summary>
    /// Each converted value is cast straight to DiaShopType (or CostType for the array below), so
    /// each array and its enum must stay in step.
    /// </summary>
    public  static string[] strType = new string[] { "Vip", "Diamond", "Coin"};
    public static string[] strCostType = new string[] { "Coin", "Diamond" };
    public static List<DiamondInfo> m_diamondList = new List<DiamondInfo>();

    public static void Init()
    {

        CSVHelper csv = new CSVHelper();
        csv.Load("DiamondShop");
        // Row 0 is never read.
        for (int i = 1; i < csv.Rows(); i++)
        {
            DiamondInfo info = new DiamondInfo();
            info.m_id = csv.GetIntByRowAndKey(i, "ID");
            info.m_type = (DiaShopType)StringToEnum.Convert(csv.GetDataByIdAndName(i, "TYPE"), strType);
            info.m_icon = csv.GetDataByIdAndName(i, "ICON");
            info.m_title = csv.GetDataByIdAndName(i, "TITLE");
            info.m_getNum = csv.GetIntByRowAndKey(i, "NUM");
            info.m_itemID = csv.GetIntByRowAndKey(i, "ITEMID");
            info.m_itemNum = csv.GetIntByRowAndKey(i, "ITEMNUM");
            info.m_targetType = (CostType)StringToEnum.Convert(csv.GetDataByIdAndName(i, "TARGETYPE"), strCostType);
            info.m_cost = csv.GetIntByRowAndKey(i, "COST");
            info.m_disCount = csv.GetIntByRowAndKey(i, "Discount");
            m_diamondList.Add(info);
        }
    }

    /// <summary>
    /// Returns the first row whose id matches, or null when none does; with duplicate ids the
    /// earliest row wins.
    /// </summary>
    public static DiamondInfo GetDiamondInfoByID(int id)
    {
        for (int i = 0; i < m_diamondList.Count; i++)
        {
            if (m_diamondList[i].m_id == id)
                return m_diamondList[i];
        }
        return null;
    }

    public static List<DiamondInfo> GetDiamondList()
    {
        return m_diamondList;
    }
}
