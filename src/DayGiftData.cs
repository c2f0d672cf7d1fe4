/*
 * Loads the daily login reward table from the DaysReward CSV into a static list that callers read
 * through GetDayGiftList. Init must run before the list is read, and it appends without clearing,
 * so a second call adds every row again.
 */
using UnityEngine;
using System.Collections.Generic;

public class DayGiftInfo
{
    public int m_id;//id
    public int m_itemID;//道具id
    public string m_icon;
    public int m_itemNum;
}

public class DayGiftData
{
    public static List<DayGiftInfo> m_dayGiftlist = new List<DayGiftInfo>();
    public static void Init()
    {
        CSVHelper csv = new CSVHelper();
        csv.Load("DaysReward");
        // Row 0 is never read.
        for (int i = 1; i < csv.Rows(); i++)
        {
            DayGiftInfo info = new DayGiftInfo();
            info.m_id = csv.GetIntByRowAndKey(i, "ID");
            info.m_itemID = csv.GetIntByRowAndKey(i, "ITEMID");
            info.m_itemNum = csv.GetIntByRowAndKey(i, "ITEMNUM");
            info.m_icon = csv.GetDataByIdAndName(i, "ICON");
            m_dayGiftlist.Add(info);
        }
    }

    public static List<DayGiftInfo> GetDayGiftList()
    {
        return m_dayGiftlist;
    }
}
