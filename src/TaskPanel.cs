/*
 * Shows one task row: title, tip text, reward icon and count, progress, and accept/quit/get
 * buttons. SetTask fills the row and picks which buttons to show from MissionManage.m_curTask. The
 * button handlers change the current task or hand out the reward, then ask the owning TaskItem to
 * redraw every row so all rows agree.
 */
using UnityEngine;

public class TaskPanel : MonoBehaviour 
{
	public GameObject m_TaskItem = null;
	public GameObject m_txtInfo = null;
	public GameObject m_txtCur = null;
	public GameObject m_txtRewardNum = null;
	public GameObject m_iconReward = null;
	public GameObject m_btnGet = null;
	public GameObject m_btnQuit = null;
	public GameObject m_btnAccept = null;
	public GameObject m_iconTitle = null;
	public GameObject m_txtTitle = null;
	private int m_index = -1;
	private int m_taskid = -1;
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(m_btnAccept).onClick = OnAccept;
		UIEventListener.Get(m_btnQuit).onClick = OnQuit;
		UIEventListener.Get(m_btnGet).onClick = OnGet;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// The index and id are stored even when the task lookup fails, but in that case nothing on
	/// screen is changed.
	/// </summary>
	public void SetTask(int taskID,int index)
	{
		TaskInfo info = TaskData.GetTaskInfoByID(taskID);
		m_index = index;
		m_taskid = taskID;
		if(info != null)
		{
			UILocalize title = m_txtTitle.GetComponent<UILocalize>();
			title.key = info.m_name;
			title.value = Localization.Get(info.m_name);
			string text = string.Empty;
			// The localized tip is a format string that gets one number, chosen by the task type.
			// An unknown type leaves the text empty.
			switch(info.m_type)
			{
				case TaskType.Task_Type_Coin:
					text = string.Format(Localization.Get(info.m_tip),info.m_coins);
					break;
				case TaskType.Task_Type_Item:
					text = string.Format(Localization.Get(info.m_tip),info.m_itemNum);
					break;
				case TaskType.Task_Type_Range:
					text = string.Format(Localization.Get(info.m_tip),info.m_range);
					break;
				case TaskType.Task_Type_Score:
					text = string.Format(Localization.Get(info.m_tip),info.m_score);
					break;
				default:
				break;
			}
			m_txtInfo.GetComponent<UILabel>().text = text;		
			ItemInfo itemInfo = ItemData.GetItemInfoByID(info.m_rewardID);
			if(itemInfo != null)
			{
				m_iconReward.SetActive(true);
				m_iconReward.GetComponent<UISprite>().spriteName = itemInfo.m_icon;
				m_txtRewardNum.GetComponent<UILabel>().text = string.Format("x{0}",info.m_rewardNum);
			}
			else
			{
				Debug.LogError(string.Format("Error,Can not find the Item {0}",info.m_rewardID));
				m_iconReward.SetActive(false);
			}
			// Button states: with no current task, every row offers accept. The current row,
			// matched by both id and index so duplicate ids in the list stay apart, offers get
			// once num reaches max and quit before that. Its progress reads, for example, 3/5.
			// Every other row shows no buttons while a task is active, so only one task can be
			// accepted at a time.
			if(MissionManage.m_curTask.m_taskID == -1)
			{
				m_btnGet.SetActive(false);
				m_btnAccept.SetActive(true);
				m_btnQuit.SetActive(false);
				m_txtCur.GetComponent<UILabel>().text = string.Empty;
			}
			else
			{
				if(taskID == MissionManage.m_curTask.m_taskID && 
					index == MissionManage.m_curTask.m_index)
				{
					int num = MissionManage.m_curTask.m_curNum;
					int max = MissionManage.m_curTask.m_maxNum;
					if(num >= max)
					{
						m_btnGet.SetActive(true);
						m_btnAccept.SetActive(false);
						m_btnQuit.SetActive(false);
					}
					else
					{
						m_btnGet.SetActive(false);
						m_btnAccept.SetActive(false);
						m_btnQuit.SetActive(true);
					}
					m_txtCur.GetComponent<UILabel>().text = string.Format("{0}/{1}",num,max);
				}
				else
				{
					m_btnGet.SetActive(false);
					m_btnAccept.SetActive(false);
					m_btnQuit.SetActive(false);
					m_txtCur.GetComponent<UILabel>().text = null;
				}
			}
		}
	}
	/// <summary>
	/// Coin rewards add straight to coins. Other types add to the existing count read from
	/// m_itemListInfo by type, for example 2 held plus 3 rewarded sets 5.
	/// </summary>
	private void OnGet(GameObject obj)
	{
		if(obj == m_btnGet)
		{
			SoundManager.instance.PlayingSound("ok");
			TaskInfo taskInfo = TaskData.GetTaskInfoByID(m_taskid);
			if(taskInfo != null)
			{
				int itemid = taskInfo.m_rewardID;
				int itemnum = taskInfo.m_rewardNum;
				ItemInfo itemInfo = ItemData.GetItemInfoByID(itemid);
				if(itemInfo != null)
				{
					int num = PlayerData.m_itemListInfo[(int)itemInfo.m_type].num;
					if(itemInfo.m_type == ItemType.Item_Type_Coin)
					{
						PlayerData.coins += itemnum;
					}
					else
					{
						PlayerData.SetItemNum(itemInfo.m_type,itemnum + num);
					}
				}
			}
			else
			{
				Debug.LogWarning(string.Format("Can not fine the task ID {0}",m_taskid));
			}
			// Removing the task, generating a new one and clearing the current task run whether or
			// not the lookups succeeded. The redraw then makes every row offer accept again.
			MissionManage.RemoveTask(m_index);
			MissionManage.GenerateNewTask();
			MissionManage.SetCurTask(-1,-1);
			m_TaskItem.GetComponent<TaskItem>().UpdateTaskList();
		}
	}
	/// <summary>
	/// Drops the current task without a reward and redraws all rows.
	/// </summary>
	private void OnQuit(GameObject obj)
	{
		if(obj == m_btnQuit)
		{
			SoundManager.instance.PlayingSound("back");
			MissionManage.SetCurTask(-1,-1);
			m_TaskItem.GetComponent<TaskItem>().UpdateTaskList();
		}
	}
	/// <summary>
	/// Records this row's id and index as current. The redraw then hides buttons on all other rows.
	/// </summary>
	private void OnAccept(GameObject obj)
	{
		if(obj == m_btnAccept)
		{
			SoundManager.instance.PlayingSound("ok");
			MissionManage.SetCurTask(m_taskid, m_index);
			m_TaskItem.GetComponent<TaskItem>().UpdateTaskList();
		}
	}
}
