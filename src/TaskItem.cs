/*
 * Holds the task row objects and fills each one from MissionManage.m_taskList. The refresh button
 * regenerates the task list and redraws it. Rows are filled in Awake, before Start wires the
 * button.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskItem : MonoBehaviour 
{
	public GameObject m_btnFresh = null;
	public GameObject m_txtNum = null;
	public List<GameObject> m_TaskList = new List<GameObject>();
	// Use this for initialization
	void Awake ()
	{
		UpdateTaskList();
	}
		
	void Start () 
	{
		UIEventListener.Get(m_btnFresh).onClick = OnFresh;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Task i goes to row i, so there must be at least as many row objects as tasks. Each row also
	/// gets its index, so a panel can tell whether it is the current task by position.
	/// </summary>
	public void UpdateTaskList()
	{
		for(int i = 0 ; i < MissionManage.m_taskList.Length ; i++)
		{
			m_TaskList[i].GetComponent<TaskPanel>().SetTask(MissionManage.m_taskList[i],i);
		}
	}
	void UpdateFreshNum()
	{
		UILocalize txtNum = m_txtNum.GetComponent<UILocalize>();
		txtNum.value = Localization.Get(string.Format("今日剩余完成次数：{0}",MissionManage.missionFreshNum));
	}
	private void OnFresh(GameObject obj)
	{
		if(m_btnFresh == obj)
		{
			MissionManage.GenerateTask();
			UpdateTaskList();
		}
	}
}
