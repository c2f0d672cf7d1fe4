/*
 * Activity hub panel whose buttons open the CD key panel, the achievements screen or the reward
 * mailbox, or close the hub, all through UIManage.
 */
using UnityEngine;

public class UIActivity : MonoBehaviour 
{
	public GameObject m_btnCdkey = null;
	public GameObject m_btnAchivement = null;
	public GameObject m_btnReward = null;
	public GameObject m_btnClose = null; 
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(m_btnClose).onClick = OnClose;
		UIEventListener.Get(m_btnCdkey).onClick = OnCdKey;
		UIEventListener.Get(m_btnAchivement).onClick = OnAchiveMent;
		UIEventListener.Get(m_btnReward).onClick = OnReward;
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
	private void OnClose(GameObject obj)
	{
		SoundManager.instance.PlayingSound("back");
		UIManage.instance.ShowActivity(false);
	}
	/// <summary>
	/// The activity panel stays shown under the CD key panel.
	/// </summary>
	private void OnCdKey(GameObject obj)
	{
		UIManage.instance.ShowCDKey(true);
	}
	private void OnAchiveMent(GameObject obj)
	{
		SoundManager.instance.PlayingSound("ok");
		UIManage.instance.ShowAchive();
	}
	/// <summary>
	/// Hides the activity panel before opening the mailbox.
	/// </summary>
	private void OnReward(GameObject obj)
	{
		UIManage.instance.ShowActivity(false);
		UIManage.instance.ShowMailbox(true);
	}
}
