/*
 * Loads the achievement chests from the "treasure" data file. Items and Nums hold up to five
 * ';'-separated values; missing ones stay 0.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Init reads every row after the header row (row 0) into a TreasureInfo and appends it to
/// treasureInfo, whose positions TreasureSaveInfo uses as chest indexes; GetTreasureByID searches
/// that list by id and returns null when none matches.
/// </summary>
public class TreasureData
{
	public static List<TreasureInfo> treasureInfo = new List<TreasureInfo>();

	public static void Init()
	{
		CSVHelper csv = new CSVHelper();
		csv.Load("treasure");
		for (int i = 1; i < csv.Rows(); i++)
		{
			TreasureInfo info = new TreasureInfo();
			info.m_id = csv.GetIntByRowAndKey(i, "ID");
			info.m_Points = csv.GetIntByRowAndKey(i, "Points");
			info.m_desc = csv.GetDataByRowAndKey(i, "Desc");
			string[] items = csv.GetDataByRowAndKey(i, "Items").Split(';');
			string[] nums = csv.GetDataByRowAndKey(i, "Nums").Split(';');
			// Slots fill up to the shortest of the three lengths: Items "3;7" with Nums "1;2;5"
			// fills slots 0 and 1.
			for (int j = 0; j < info.itemid.Length && j < items.Length && j < nums.Length; j++)
			{
				// An empty piece, such as the one after a trailing ';', leaves its slot at 0.
				if (items[j].Length > 0)
				{
					info.itemid[j] = System.Convert.ToInt32(items[j]);
					info.itemnum[j] = System.Convert.ToInt32(nums[j]);
				}
			}
			treasureInfo.Add(info);
		}
	}

	public static TreasureInfo GetTreasureByID(int id)
	{
		for (int i = 0; i < treasureInfo.Count; i++)
		{
			if (treasureInfo[i].m_id == id)
				return treasureInfo[i];
		}
		return null;
	}
}
