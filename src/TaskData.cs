/*
 * Loads the daily task table from the "task" data file. Task ids run from 1 upwards in file order,
 * because MissionManage draws ids from 1 to below taskInfo.Count.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskData
{
	/// <summary>
	/// Position in the array is the TaskType value.
	/// </summary>
	public static string[] strType = new string[] { "Coin", "Score", "Range", "Item" };
	public static List<TaskInfo> taskInfo = new List<TaskInfo>();

	public static void Init()
	{
		CSVHelper csv = new CSVHelper();
		csv.Load("task");
		for (int i = 1; i < csv.Rows(); i++)
		{
			TaskInfo info = new TaskInfo();
			info.m_ID = csv.GetIntByRowAndKey(i, "ID");
			info.m_type = (TaskType)StringToEnum.Convert(csv.GetDataByRowAndKey(i, "Type"), strType);
			info.m_name = csv.GetDataByRowAndKey(i, "Name");
			info.m_tip = csv.GetDataByRowAndKey(i, "Tip");
			info.m_itemNum = csv.GetIntByRowAndKey(i, "ItemNum");
			info.m_itemType = (ItemType)StringToEnum.Convert(csv.GetDataByRowAndKey(i, "ItemType"), ItemData.strType);
			info.m_isOnce = csv.GetBoolByRowAndKey(i, "Once");
			info.m_range = csv.GetIntByRowAndKey(i, "Range");
			info.m_coins = csv.GetIntByRowAndKey(i, "Coins");
			info.m_score = csv.GetIntByRowAndKey(i, "Score");
			info.m_rewardID = csv.GetIntByRowAndKey(i, "RewardID");
			info.m_rewardNum = csv.GetIntByRowAndKey(i, "RewardNum");
			taskInfo.Add(info);
		}
	}

	public static TaskInfo GetTaskInfoByID(int id)
	{
		for (int i = 0; i < taskInfo.Count; i++)
		{
			if (taskInfo[i].m_ID == id)
				return taskInfo[i];
		}
		return null;
	}
}
