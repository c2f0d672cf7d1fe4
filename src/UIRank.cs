/*
 * Switches the rank screen between its sub-panels and pushes the shown panel onto UIManage's back
 * stack. The title sprite and the Champion or People panel follow PlayerData.m_gameIndex; only 0
 * and 1 are handled, and other values leave both unchanged. The close button routes to
 * ShowRegister. Page begin and end go to Umeng analytics.
 */
using UnityEngine;

using Umeng;

public class UIRank : MonoBehaviour {

	public GameObject m_pkGame = null;
	public GameObject m_EditInfo = null;
	public GameObject m_Register = null;
	public GameObject m_RankInfo = null;
	public GameObject m_back = null;
	public GameObject m_closeRank = null;
	public GameObject m_Champion = null;
	public GameObject m_People = null;
	public UISprite m_title = null;
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(m_closeRank).onClick = CloseRank;
		Analytics.PageBegin("Rank");
	}

	void OnDestroy()
	{
		Analytics.PageEnd("Rank");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void CloseRank(GameObject obj)
	{
		ShowRegister();
	}

	public void ShowPkGame()
	{
		UIManage.instance.AddUIOpen(m_pkGame);

		m_pkGame.SetActive(true);
		m_EditInfo.SetActive(false);
		m_RankInfo.SetActive(false);
		m_Register.SetActive(false);

		m_Champion.SetActive(false);
		m_People.SetActive(false);
	}

	public void ShowEditInfo()
	{
		// Sets only the title. Champion and People are both hidden below, unlike in ShowRegister.
		if(PlayerData.m_gameIndex == 0){
			m_title.spriteName = "text_title_game";
		}else if(PlayerData.m_gameIndex == 1){
			m_title.spriteName = "text_title_pk";
		}

		UIManage.instance.AddUIOpen(m_EditInfo);

		m_pkGame.SetActive(false);
		m_EditInfo.SetActive(true);
		m_RankInfo.SetActive(false);
		m_Register.SetActive(false);

		m_Champion.SetActive(false);
		m_People.SetActive(false);
	}

	public void ShowRegister()
	{
		if(PlayerData.m_gameIndex == 0){
			m_title.spriteName = "text_title_game";

			m_Champion.SetActive(true);
			m_People.SetActive(false);
		}else if(PlayerData.m_gameIndex == 1){
			m_title.spriteName = "text_title_pk";

			m_Champion.SetActive(false);
			m_People.SetActive(true);
		}

		UIManage.instance.AddUIOpen(m_Register);

		m_pkGame.SetActive(false);
		m_EditInfo.SetActive(false);
		m_RankInfo.SetActive(false);
		m_Register.SetActive(false);
	}

	public void ShowRankInfo()
	{
		UIManage.instance.AddUIOpen(m_RankInfo);

		m_pkGame.SetActive(false);
		m_EditInfo.SetActive(false);
		m_RankInfo.SetActive(true);
		m_Register.SetActive(false);

		m_Champion.SetActive(false);
		m_People.SetActive(false);
	}
}
