/*
 * Opens a game mode when its button is clicked, based on the m_gameType set on the component.
 */
using UnityEngine;

public class GamePanel : MonoBehaviour {

    public GameObject m_btnOpen;
    public GameType m_gameType;
	
	// Use this for initialization
	void Start () {

        UIEventListener.Get(m_btnOpen).onClick = OnOpenGame;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 进入游戏
    /// </summary>
    void OnOpenGame(GameObject obj)
    {
        // Game_Type_AllPk needs a network connection. With one, it stores the mode and shows
        // registration when a name is set, or the profile editor when the name is empty.
        // Game_Type_UnKnow shows a not-open message, and other types do nothing.
        switch (m_gameType)
        {
            case GameType.Game_Type_AllPk:
                if (NetworkManger.CheckNetworkconnection())
                {
                    PlayerData.m_selectGame = m_gameType;
                    if (PlayerData.name != string.Empty)
                    {
                        UIManage.instance.ShowRegister();
                    }
                    else
                    {
                        UIManage.instance.ShowEditInfo();
                    }
                }
                else
                {
                    UIMessageBox.instance.ShowMessageOK(Localization.Get("network"), null);
                }
                break;
            case GameType.Game_Type_UnKnow:
                UIMessageBox.instance.ShowMessageOK(Localization.Get("notopen"), null);
                break;
            default:
                break;
        }
     
    }
}
