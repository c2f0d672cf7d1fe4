/*
 * Loads weighted drop tables from the DropItem CSV and rolls a random item from them. Init must
 * run before any lookup; it parses each row into a DropInfo whose four lists hold matching
 * semicolon-separated entries. GetDropItem finds a table by id, draws against the summed rates,
 * and returns the chosen item with a random count.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class DropInfo
{
    public int m_id;
    public string m_desc;
    public List<int> m_item = new List<int>();
    public List<int> m_rate = new List<int>();
    public List<int> m_numMin = new List<int>();
    public List<int> m_numMax = new List<int>();
}
public class DropData {
    
    /// <summary>
    /// Filled only by Init, which appends, so a second call adds every row again.
    /// </summary>
    public static List<DropInfo> m_drop = new List<DropInfo>();
    
    public static void Init()
    {
        CSVHelper csv = new CSVHelper();
        csv.Load("DropItem");
       
        // Starts at row 1, so row 0 is not read as an entry.
        for (int i = 1; i < csv.Rows(); ++i)
        {
            DropInfo info = new DropInfo();
            info.m_id = csv.GetIntByRowAndKey(i, "id");
            info.m_desc = csv.GetDataByIdAndName(i, "instruction");
            string[] itemsStr = csv.GetDataByIdAndName(i, "item").Split(';');
            string[] ratesStr = csv.GetDataByIdAndName(i, "rate").Split(';');
            string[] numMinsStr = csv.GetDataByIdAndName(i, "number_min").Split(';');
            string[] numMaxsStr = csv.GetDataByIdAndName(i, "number_max").Split(';');

            // The item column sets the entry count; the rate and number columns need at least as
            // many parts, and a non-numeric part makes Convert.ToInt32 throw.
            for (int j = 0; j < itemsStr.Length; ++j)
            {
                info.m_item.Add(Convert.ToInt32(itemsStr[j]));
                info.m_rate.Add(Convert.ToInt32(ratesStr[j]));
                info.m_numMin.Add(Convert.ToInt32(numMinsStr[j]));
                info.m_numMax.Add(Convert.ToInt32(numMaxsStr[j]));
            }
            m_drop.Add(info);
        }

    }
    /// <summary>
    /// Linear scan: with duplicate ids the first loaded match wins, and an unknown id gives null.
    /// </summary>
    public static DropInfo GetDropInfoByID(int id)
    {
        for (int i = 0; i < m_drop.Count; i++)
        {
            if (m_drop[i].m_id == id)
                return m_drop[i];
        }
        return null;
    }

    public static ItemRecord GetDropItem(int dropid)
    {
        ItemRecord ir = new ItemRecord();
        ir.m_id = -1;

        DropInfo di = GetDropInfoByID(dropid);
        if (di != null)
        {
            int rateMax=0;
            for (int i = 0; i < di.m_item.Count; ++i)
            {
               rateMax+= di.m_rate[i];
            }
            // If every rate is 0, the draw is 0 and no running total exceeds it, so null is
            // returned.
            int rate = UnityEngine.Random.Range(0, rateMax);
            rateMax = 0;
            for (int i = 0; i < di.m_item.Count; ++i)
            {
                rateMax += di.m_rate[i];
                // A draw below the running total picks that entry. With rates 10 and 20 (total 30),
                // draws 0 to 9 give item 0 and 10 to 29 give item 1.
                if (rateMax > rate)
                {
                    int num = UnityEngine.Random.Range(di.m_numMin[i], di.m_numMax[i]);

                    ir.m_id= di.m_item[i];
                    ir.m_num = num;
                    return ir;
                }
            }
            
        }
        
        return null;
    }
}
