/*
 * Loads the distance reward table from the "range" data file: each row gives an item once a run
 * reaches its distance. Rows are kept in file order, which must be by rising distance.
 */
using UnityEngine;
using System.Collections.Generic;

public class RangeData
{
	private static List<RangeInfo> rangeInfo = new List<RangeInfo>();

	public static void Init()
	{
		CSVHelper csv = new CSVHelper();
		csv.Load("range");
		for (int i = 1; i < csv.Rows(); i++)
		{
			RangeInfo info = new RangeInfo();
			info.m_range = csv.GetIntByRowAndKey(i, "Range");
			info.m_itemid = csv.GetIntByRowAndKey(i, "ItemID");
			info.m_num = csv.GetIntByRowAndKey(i, "Num");
			rangeInfo.Add(info);
		}
	}

	/// <summary>
	/// The next reward not reached yet: the first row whose distance is beyond range, or null when
	/// every reward is reached.
	/// </summary>
	public static RangeInfo GetRangeInfoByRange(int range)
	{
		for (int i = 0; i < rangeInfo.Count; i++)
		{
			if (rangeInfo[i].m_range > range)
				return rangeInfo[i];
		}
		return null;
	}

	/// <summary>
	/// Rewards reached by running from "from" to "to": distances above from, up to and including to.
	/// </summary>
	public static List<RangeInfo> GetRangeRewardsByRange(int from, int to)
	{
		List<RangeInfo> list = new List<RangeInfo>();
		for (int i = 0; i < rangeInfo.Count; i++)
		{
			if (rangeInfo[i].m_range > from && rangeInfo[i].m_range <= to)
				list.Add(rangeInfo[i]);
		}
		return list;
	}
}
