/*
 * Loads the merge recipes from the "MergeItem" data file: one row per outfit with up to three
 * materials.
 */
using UnityEngine;
using System.Collections.Generic;

public class MergeItemData
{
	private static List<MergeInfo> mergeInfo = new List<MergeInfo>();

	public static void Init()
	{
		CSVHelper csv = new CSVHelper();
		csv.Load("MergeItem");
		for (int i = 1; i < csv.Rows(); i++)
		{
			MergeInfo info = new MergeInfo();
			info.m_itemID = csv.GetIntByRowAndKey(i, "ItemID");
			info.m_stuffID1 = csv.GetIntByRowAndKey(i, "Stuff1");
			info.m_stuffNum1 = csv.GetIntByRowAndKey(i, "Num1");
			info.m_stuffID2 = csv.GetIntByRowAndKey(i, "Stuff2");
			info.m_stuffNum2 = csv.GetIntByRowAndKey(i, "Num2");
			info.m_stuffID3 = csv.GetIntByRowAndKey(i, "Stuff3");
			info.m_stuffNum3 = csv.GetIntByRowAndKey(i, "Num3");
			mergeInfo.Add(info);
		}
	}

	/// <summary>
	/// Null when the item has no recipe.
	/// </summary>
	public static MergeInfo GetMergeInfoByItemID(int itemID)
	{
		for (int i = 0; i < mergeInfo.Count; i++)
		{
			if (mergeInfo[i].m_itemID == itemID)
				return mergeInfo[i];
		}
		return null;
	}
}
