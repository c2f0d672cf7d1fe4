/*
 * Loads the luck wheel prizes from the "LuckItem" data file, in wheel order: ten slots 36 degrees
 * apart whose rates add up to 10000.
 */
using UnityEngine;
using System.Collections.Generic;

public class LuckItemData
{
	public static List<LuckItemInfo> m_luckItemList = new List<LuckItemInfo>();

	public static void Init()
	{
		CSVHelper csv = new CSVHelper();
		csv.Load("LuckItem");
		for (int i = 1; i < csv.Rows(); i++)
		{
			LuckItemInfo info = new LuckItemInfo();
			info.itemID = csv.GetIntByRowAndKey(i, "ItemID");
			info.itemNum = csv.GetIntByRowAndKey(i, "Num");
			info.itemIcon = csv.GetDataByRowAndKey(i, "Icon");
			info.rate = csv.GetIntByRowAndKey(i, "Rate");
			m_luckItemList.Add(info);
		}
	}
}
