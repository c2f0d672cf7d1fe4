/*
 * Shows the player name on the selection screen and, when a name exists, asks the server for
 * sign-up status. The close button returns to the welcome screen and the get button opens the
 * mailbox.
 */
using UnityEngine;

/// <summary>
/// 游戏选择界面处理类
/// </summary>
public class UIGameSelect : MonoBehaviour {
	
	// 全局静态变量instance
	public static UIGameSelect instance = null;

	// 返回按键对象
	public GameObject m_btnClose;
	public GameObject m_btnGet;

	// 签到列表对象
	public GameObject m_grid;
	
	public GameObject m_txtName;
	
	public GameObject m_txtTip;
	
	void Start () {
		instance = this;

		// 关联返回按键事件
		UIEventListener.Get(m_btnClose).onClick = OnClose;
		UIEventListener.Get(m_btnGet).onClick = OnGetReward;
		
		SetName();
		
		// An empty name skips the request and leaves PlayerData.m_signupStatus untouched.
		if(PlayerData.name != string.Empty)
			RequestSignStatues();
	}
	
	public void RequestSignStatues()
	{
		UIManage.instance.ShowWaiting(true);
		NetworkManger.RequestSignupStatus(OnSignUnStatus);
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void SetName()
	{
		m_txtName.GetComponent<UILabel>().text = PlayerData.name;
	}

	void OnClose(GameObject obj)
	{
			UIManage.instance.ShowWelcome();
	}
	
	/// <summary>
	/// Hides the waiting indicator that RequestSignStatues showed and stores the server's array as
	/// is.
	/// </summary>
	void OnSignUnStatus(int[] result)
	{
			UIManage.instance.ShowWaiting(false);
		PlayerData.m_signupStatus = result;
	}
	
	/// <summary>
	/// 领取奖励
	/// </summary>
	void OnGetReward(GameObject obj)
	{
		UIManage.instance.ShowMailbox(true);
	}

}
