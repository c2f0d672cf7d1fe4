/*
 * Keeps the task slots and the task currently being tracked, all in static state. InitTask fills
 * the slots if needed and registers one progress callback per task type. SetCurTask chooses the
 * tracked task and its goal, and UpdateTask adds the latest run's coins, score, distance or item
 * use. InitTask must run before UpdateTask, or the callback array is still empty.
 */
using UnityEngine;
using System;

public class MissionManage
{
	private delegate void TaskCallback();

	public static TaskListInfo m_taskList = new TaskListInfo();

	/// <summary>
	/// Number of task slots in m_taskList.
	/// </summary>
	public static readonly int TaskMaxNum = 5;

	public static int missionFreshNum
	{
		get
		{
			// Defaults to TaskMaxNum (5) when nothing is saved yet.
			return PlayerPrefs.GetInt("TaskFreshNum", TaskMaxNum);
		}
		set
		{
			PlayerPrefs.SetInt("TaskFreshNum", value);
		}
	}

	////当前执行的任务
	public static TaskSaveData m_curTask = new TaskSaveData();

	/// 任务执行中回调

	private static TaskCallback[] m_taskCallback = new TaskCallback[(int)TaskType.Task_Type_Max];

	/// 初始化处理函数
	public static void InitTask()
	{
		// A non-positive first slot is taken to mean no tasks have been generated yet.
		if(m_taskList[0] <= 0)
		{
			GenerateTask();
		}
		m_taskCallback [(int)TaskType.Task_Type_Coin] = new TaskCallback (UpdateCoin);
		m_taskCallback [(int)TaskType.Task_Type_Score] = new TaskCallback (UpdateScore);
		m_taskCallback [(int)TaskType.Task_Type_Range] = new TaskCallback (UpdateRange);
		m_taskCallback [(int)TaskType.Task_Type_Item] = new TaskCallback (UpdateItem);
	}

	/// 生成任务供解锁
	public static void GenerateTask()
	{
		// The tracked task keeps its slot. Every other slot gets a random task.
		int curTaskID = m_curTask.m_taskID;

		for(int i = 0;i < TaskMaxNum;i ++)
		{
			if(i == m_curTask.m_index && curTaskID > 0)
			{
				m_taskList[m_curTask.m_index] = curTaskID;
			}
			else
			{
				TaskInfo taskInfo = null;
				do
				{
					// Unity's integer Random.Range excludes the upper bound, so IDs range from 1
					// to Count-1. It keeps drawing until an ID resolves to a task.
					taskInfo = TaskData.GetTaskInfoByID(UnityEngine.Random.Range(1,TaskData.taskInfo.Count));
				}while(taskInfo == null);

				m_taskList[i] = taskInfo.m_ID;
			}

		}
	}
	//解锁的时候

	public static void GenerateNewTask()
	{
		// Fills only the first slot marked -1 by RemoveTask. If no slot is empty, nothing changes.
		for(int i = 0;i < TaskMaxNum;i ++)
		{
			if(m_taskList[i] == -1)
			{
				TaskInfo taskInfo = null;
				do
				{
					taskInfo = TaskData.GetTaskInfoByID(UnityEngine.Random.Range(1,TaskData.taskInfo.Count));
				}while(taskInfo == null);
				
				m_taskList[i] = taskInfo.m_ID;
				break;
			}
		}
	}


	public static void RemoveTask(int index)
	{
		m_taskList[index] = -1;
	}

	public static void UpdateTask()
	{
		// Task_Type_Max stands for no tracked task.
		if(m_curTask.m_taskType == TaskType.Task_Type_Max)
		{
			return;
		}

		m_taskCallback [(int)m_curTask.m_taskType] ();
	}


////初始化当前执行任务

	public static void SetCurTask(int taskID,int index)
	{
		// A valid ID resets progress to 0 and takes its goal from the field matching the task
		// type. A non-positive ID sets the ID and index to -1. An ID that resolves to no task
		// leaves the current task unchanged.
		if(taskID > 0)
		{
			TaskInfo taskInfo = TaskData.GetTaskInfoByID(taskID);

			if(taskInfo != null)
			{
				m_curTask.m_taskID = taskID;
				m_curTask.m_curNum = 0;
				m_curTask.m_index = index;

				m_curTask.m_taskType = taskInfo.m_type;

				switch(m_curTask.m_taskType)
				{
				case TaskType.Task_Type_Range:
					m_curTask.m_maxNum = taskInfo.m_range;
					break;
				case TaskType.Task_Type_Item:
					m_curTask.m_maxNum = taskInfo.m_itemNum;
					break;
				case TaskType.Task_Type_Coin:
					m_curTask.m_maxNum = taskInfo.m_coins;
					break;
				case TaskType.Task_Type_Score:
					m_curTask.m_maxNum = taskInfo.m_score;
					break;
				default:
					break;
				}

			}
		}
		else
		{
			m_curTask.m_taskID = -1;
			m_curTask.m_index = -1;
		}
	}

	private static void UpdateCoin()
	{
		TaskInfo taskInfo= TaskData.GetTaskInfoByID(m_curTask.m_taskID);

		if(taskInfo != null)
		{
			// A one-run task keeps the best single run; otherwise runs add up. For example, with
			// progress 120 and a run of 90 coins, a one-run task stays at 120 and a cumulative one
			// reaches 210.
			if(taskInfo.m_isOnce)
			{
				if(m_curTask.m_curNum <= (int)GameAttribute.gameAttribute.m_coinAdd.AllAdd())
				{
					m_curTask.m_curNum = (int)GameAttribute.gameAttribute.m_coinAdd.AllAdd();
				}
			}
			else
			{
				m_curTask.m_curNum = (int)GameAttribute.gameAttribute.m_coinAdd.AllAdd() + m_curTask.m_curNum;
			}
		}
	}
	private static void UpdateRange()
	{
		TaskInfo taskInfo= TaskData.GetTaskInfoByID(m_curTask.m_taskID);
		
		if(taskInfo != null)
		{
			if(taskInfo.m_isOnce)
			{
				if(m_curTask.m_curNum <= (int)GameAttribute.gameAttribute.distance)
				{
					m_curTask.m_curNum = (int)GameAttribute.gameAttribute.distance;
				}
			}
			else
			{
				m_curTask.m_curNum = (int)GameAttribute.gameAttribute.distance + m_curTask.m_curNum;
			}
		}
	}
	private static void UpdateItem()
	{
		TaskInfo taskInfo= TaskData.GetTaskInfoByID(m_curTask.m_taskID);
		
		if(taskInfo != null)
		{
			ItemInfo itemInfo = ItemData.GetItemInfoByType(taskInfo.m_itemType);
			// If no item matches the task's item type, progress is left unchanged.
			if(itemInfo == null)
				return;

			int itemNum = GameAttribute.gameAttribute.GetItemUse(itemInfo.m_type);
			if(taskInfo.m_isOnce)
			{
				if(m_curTask.m_curNum <= itemNum)
				{
					m_curTask.m_curNum = itemNum;
				}
			}
			else
			{
				m_curTask.m_curNum += itemNum;
			}
		}
	}
	private static void UpdateScore()
	{
		TaskInfo taskInfo= TaskData.GetTaskInfoByID(m_curTask.m_taskID);
		
		if(taskInfo != null)
		{
			if(taskInfo.m_isOnce)
			{
				if(m_curTask.m_curNum <= (int)GameAttribute.gameAttribute.m_scoreAdd.AllAdd())
				{
					m_curTask.m_curNum = (int)GameAttribute.gameAttribute.m_scoreAdd.AllAdd();
				}
			}
			else
			{
				m_curTask.m_curNum = (int)GameAttribute.gameAttribute.m_scoreAdd.AllAdd() + m_curTask.m_curNum;
			}
		}
	}


}
