/*
 * Drives the main menu: on start it checks mail, sets the localization language, wires every menu
 * button to one click handler, and uses PlayerData.isLoadStartAni to choose between the opening
 * sequence and a direct start. Clicks are routed by comparing the clicked object with each button
 * field. Most clicks open panels through UIManage.instance, and the game entries first store the
 * chosen game type and index in PlayerData. The static instance is set in Start and cleared in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class WelEvent : MonoBehaviour 
{
    public static WelEvent instance;
    public GameObject btn_mail;
    public GameObject mail_pot;
    public GameObject btn_rank;
    public GameObject btn_activity;
    public GameObject btn_start;
    public GameObject btn_settings;
    public GameObject btn_game;
    public GameObject btn_pk;
    public GameObject btn_luck;
    public GameObject btn_gift;
    public GameObject img_sky;
    public GameObject img_cloud;
    public GameObject img_name;
    
    /// <summary>
    /// Hides the sky image right away; background music starts later, in the coroutine.
    /// </summary>
    private void PlayVideo(string videoPath)
    {
        img_sky.SetActive(false);
        StartCoroutine(PlayVideoCoroutine(videoPath));
    }
    
    private IEnumerator PlayVideoCoroutine(string videoPath)
    {
        // Waits until the end of two frames before starting background music.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        UIManage.instance.PlayBgMusic();

        Debug.Log("video end");
    }


    // Use this for initialization
    void Start () 
    {
        MailSystem.Check_Mail();
        instance = this;
        // Selects the second entry of knownLanguages, so the list needs at least two entries or
        // the index throws.
        Localization.localizationHasBeenSet = false;
        Localization.language = Localization.knownLanguages[1];
        
        // All nine buttons share onClickBtn, which tells them apart by reference.
        UIEventListener.Get(btn_rank).onClick = onClickBtn;  
        UIEventListener.Get(btn_activity).onClick = onClickBtn;  
        UIEventListener.Get(btn_start).onClick = onClickBtn;  
        UIEventListener.Get(btn_mail).onClick = onClickBtn;  
        UIEventListener.Get(btn_settings).onClick = onClickBtn;  
        UIEventListener.Get(btn_game).onClick = onClickBtn;  
        UIEventListener.Get(btn_pk).onClick = onClickBtn;  
        UIEventListener.Get(btn_luck).onClick = onClickBtn;  
        UIEventListener.Get(btn_gift).onClick = onClickBtn;

        // 播放start视频
        if(!PlayerData.isLoadStartAni)
        {
            // Only on the first pass does this raise the frame-rate target and hide the Android
            // activity indicator before the start sequence; setting isLoadStartAni afterwards
            // sends later Start calls to the else branch while it stays true.
            Application.targetFrameRate = 300;
            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.DontShow);

            PlayVideo("start.mp4");

            PlayerData.isLoadStartAni = true;
        }
        else
        {
            UIManage.instance.PlayBgMusic();

            // Zeroing the tween duration removes the sky's animation time before it is hidden.
            img_sky.GetComponent<UITweener>().duration = 0;
            img_sky.SetActive(false);
        }


        // Shows only the selected actor among four slots: with actor_index 2, slots 0, 1 and 3 get
        // opacity 0 and slot 2 gets 1; an index outside 0 to 3 leaves all four at 0.
        for (int i = 0; i < 4; i++) 
        {
            if (i != PlayerData.actor_index) 
            {
                UIManage.instance.SetPlayerOpacity(i, 0);
            } 
            else 
            {
                UIManage.instance.SetPlayerOpacity(i, 1);
            }
        }
    }

    void OnDestroy() 
    {
        instance = null;
    }

    public void UpdateMailPot ()
    {
        // The mail dot shows when MailSystem.all_mail holds at least one entry; an empty list
        // hides it.
        if (MailSystem.all_mail.Count > 0)
        {
            mail_pot.SetActive(true);
        }
        else
        {
            mail_pot.SetActive(false);
        }
    }
   

    void Update()
    {
    }
    public void StartGame()
    {
        SoundManager.instance.PlayingSound("ok");

        Debug.Log("Click Start");
        UIManage.instance.ShowSelectPlayer();
    }
    public void onClickBtn(GameObject obj)
    {
        SoundManager.instance.PlayingSound("ok");

        if (obj == btn_rank)
        {
            Debug.Log("Click Rank ");
            // An empty PlayerData.name sends the player to profile editing instead; the same check
            // guards btn_game and btn_pk.
            if (PlayerData.name != string.Empty)
            {
                UIManage.instance.ShowPkGame();
            }
            else
            {
                UIManage.instance.ShowEditInfo();
            }
        }
        else if (obj == btn_activity)
        {
            Debug.Log("Click Activity");
            UIManage.instance.ShowActivity(true);
        }
        else if (obj == btn_start)
        {
            // Clears any earlier game choice (None, index -1) before opening player selection.
            PlayerData.m_selectGame = GameType.Game_Type_None;
            PlayerData.m_gameIndex = -1;
            StartGame();
        }
        else if (obj == btn_mail)
        {
            Debug.Log("Mail box");
            UIManage.instance.ShowMailbox(true);
        }
        else if (obj == btn_settings)
        {
            Debug.Log("Settings");
            
            UIManage.instance.ShowSettings();
        }
        else if (obj == btn_game)
        {
            // btn_game and btn_pk both choose the all-PK game type and differ only in m_gameIndex,
            // which is 0 here and 1 for btn_pk.
            PlayerData.m_selectGame = GameType.Game_Type_AllPk;
            PlayerData.m_gameIndex = 0;
            if (PlayerData.name != string.Empty)
            {
                UIManage.instance.ShowRegister();
            }
            else
            {
                UIManage.instance.ShowEditInfo();
            }
        }
        else if (obj == btn_pk)
        {
            PlayerData.m_selectGame = GameType.Game_Type_AllPk;
            PlayerData.m_gameIndex = 1;
            if (PlayerData.name != string.Empty)
            {
                UIManage.instance.ShowRegister();
            }
            else
            {
                UIManage.instance.ShowEditInfo();
            }
        }
        else if (obj == btn_luck)
        {
            UIManage.instance.ShowLuckGame(true);
        }
        else if (obj == btn_gift)
        {
            UIManage.instance.ShowCDKey(true);
        }
        
    }
    void OnReturn()
    {
        // OK calls QuitGame; Cancel has no callback.
        UIMessageBox.instance.ShowMessageBoxOKCancel(Localization.Get("gamequit"), "text_exit", "text_cancel",QuitGame,null);
    }
    public void QuitGame()
    {
        Debug.Log("Quit Game");
        Application.Quit();
    }


}
