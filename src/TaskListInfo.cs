using UnityEngine;

/// <summary>
/// The five offered task ids, saved in PlayerPrefs under "Task{n}:ID" and loaded on first read.
/// 0 means not generated yet and -1 a slot whose task was removed.
/// </summary>
public class TaskListInfo
{
	// MissionManage.TaskMaxNum; not read from there because this list is built while MissionManage
	// is still initializing.
	private int[] m_taskList = new int[5];
	private bool[] m_isLoad = new bool[5];

	public int Length
	{
		get { return m_taskList.Length; }
	}

	public int this[int index]
	{
		get
		{
			if (!m_isLoad[index])
			{
				m_taskList[index] = PlayerPrefs.GetInt(string.Format("Task{0}:ID", index), 0);
				m_isLoad[index] = true;
			}
			return m_taskList[index];
		}
		set
		{
			m_taskList[index] = value;
			m_isLoad[index] = true;
			PlayerPrefs.SetInt(string.Format("Task{0}:ID", index), value);
		}
	}
}
