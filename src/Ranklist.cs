/*
 * Shows the leaderboard for the game chosen by PlayerData.m_gameIndex. Each enable shows the
 * waiting indicator and asks NetworkManger.Ranking for that game, with OnRanking as the callback.
 * OnRanking rebuilds the panel. It destroys the rows from the previous answer and sets the three
 * prize icons, the player's rank and the high score for index 0 or 1. It then makes one rank_show
 * row per entry in the JSON and has the UIGrid lay them out. Update rewrites the countdown label
 * every frame, and the two buttons start a game or return to the register screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ranklist : MonoBehaviour {
    public UILabel hight_score;
    public UILabel first_guy;
    public UILabel end_time;
    public GameObject start_game;

    public UISprite first_reward_icon;
    public UISprite second_reward_icon;
    public UISprite thrid_reward_icon;

    public UILabel first_num;
    public UILabel second_num;
    public UILabel third_num;

    public GameObject m_btnClose;

    /// <summary>
    /// Rows made by the last OnRanking, kept so the next answer can destroy them before new ones
    /// are built.
    /// </summary>
    List<GameObject> lst = new List<GameObject>();
	// Use this for initialization
	void Start () {
        UIEventListener.Get(start_game).onClick = OnStartGame;
        UIEventListener.Get(m_btnClose).onClick = OnClose;
	}

    void OnEnable()
    {
        UIManage.instance.ShowWaiting(true);
        NetworkManger.Ranking(PlayerData.m_gameIndex,OnRanking);
    }

    void OnStartGame(GameObject obj)
    {
        WelEvent.instance.StartGame();
    } 

    void OnRanking(string json)
    {
        foreach (GameObject obj in lst)
        {
            Destroy(obj);
        }

        lst.Clear();

        // For indices other than 0 and 1 neither branch runs, and the icons and labels keep what
        // they showed before.
        if (PlayerData.m_gameIndex == 0)//YOYO
        {
            first_reward_icon.spriteName = "game1_gift_1";
            first_reward_icon.MakePixelPerfect();
            first_num.gameObject.SetActive(false);

            second_reward_icon.spriteName = "game1_gift_2";
            second_reward_icon.MakePixelPerfect();
            second_num.gameObject.SetActive(false);

            thrid_reward_icon.spriteName = "game1_gift_3";
            thrid_reward_icon.MakePixelPerfect();
            third_num.gameObject.SetActive(false);

            // The rank label shows only for a positive stored rank; zero or less hides it.
            if (PlayerData.m_ranknum0 > 0)
            {
                first_guy.text = string.Format("{0}", PlayerData.m_ranknum0);
                first_guy.gameObject.SetActive(true);
            }
            else
            {
                first_guy.gameObject.SetActive(false);
            }
            hight_score.text = string.Format("{0}", PlayerData.hsocre0);
            
        }
        else if(PlayerData.m_gameIndex == 1)//LALA
        {
            first_reward_icon.spriteName = "game2_gift_1";
            first_reward_icon.MakePixelPerfect();
            first_num.text = "+" + 288;
            first_num.gameObject.SetActive(true);

            second_reward_icon.spriteName = "game2_gift_2";
            second_reward_icon.MakePixelPerfect();
            second_num.text = "+" + 228;
            second_num.gameObject.SetActive(true);

            thrid_reward_icon.spriteName = "game2_gift_3";
            thrid_reward_icon.MakePixelPerfect();
            third_num.text = "+" + 188;
            third_num.gameObject.SetActive(true);


            if (PlayerData.m_ranknum1 > 0)
            {
                first_guy.text = string.Format("{0}", PlayerData.m_ranknum1);
                first_guy.gameObject.SetActive(true);
            }
            else
            {
                first_guy.gameObject.SetActive(false);
            }
            hight_score.text = string.Format("{0}", PlayerData.hsocre1);
        }
        
        UIManage.instance.ShowWaiting(false);
        // An empty answer builds no rows, but the grid is still repositioned below.
        if (json != string.Empty)
        {
            RankData.PeopleList info = RankData.FromJson(json);

            int i = 0;

            // i is the 1-based place of each entry in the order the JSON lists them, and the row
            // receives it for its share text.
            foreach (RankData.People peo in info)
            {
                ++i;
                GameObject template = Resources.Load<GameObject>("Prefabs/UI/rank_show");
                RankInstance rank = NGUITools.AddChild(gameObject, template).GetComponent<RankInstance>();

                if (rank)
                {
                    // Within the first nine places, only the player's own row, matched by name,
                    // keeps its share button; from place 10 on, every row shows it. Example:
                    // another player at place 3 gets no button, but one at place 12 does.
                    if(peo.name != PlayerData.name && i < 10)
                    {
                        rank.btnShare_.gameObject.SetActive(false);
                    }
                    else
                    {
                        rank.btnShare_.gameObject.SetActive(true);
                    }

                    rank.rank = i;
                    rank.name_.text = peo.name;
                    rank.score_.text = peo.socre.ToString();
                    lst.Add(rank.gameObject);

                    // The top three rows put a medal background on the first UISprite found under
                    // the row and hide the place number; other rows print their place.
                    if (i == 1)
                    {
                        UISprite s = rank.GetComponentInChildren<UISprite>();
                        if (s)
                        {
                            s.spriteName = "list_bg_top1";
                        }
                        rank.pos_.gameObject.SetActive(false);
                    }
                    else if (i == 2)
                    {
                        UISprite s = rank.GetComponentInChildren<UISprite>();
                        if (s)
                        {
                            s.spriteName = "list_bg_top2";
                        }
                        rank.pos_.gameObject.SetActive(false);
                    }
                    else if (i == 3)
                    {
                        UISprite s = rank.GetComponentInChildren<UISprite>();
                        if (s)
                        {
                            s.spriteName = "list_bg_top3";
                        }
                        
                        rank.pos_.gameObject.SetActive(false);
                    }
                    else
                    {
                        rank.pos_.text = i.ToString();
                    }
                }
            }
        }

        // Asks the UIGrid to lay out the new children on its next update.
        GetComponent<UIGrid>().repositionNow = true;
    }

	// Update is called once per frame
	void Update () {
        if (PlayerData.m_gameIndex == 0)//YOYO
        {
            // DayOfWeek runs from Sunday = 0 to Saturday = 6, so endtime is the span from today's
            // midnight to the next Sunday midnight. Example: Wednesday at 10:00 gives week = 3,
            // endtime = 96 hours and 86 hours left, shown as "3:14:0".
            int week = 6 - (int)System.DateTime.Now.DayOfWeek;
            System.TimeSpan time = System.DateTime.Now.TimeOfDay;
            System.TimeSpan endtime = new System.TimeSpan((week + 1) * 24, 0, 0);

            time = endtime - time;

            // Days, hours and minutes are each written, with a trailing colon, only when positive;
            // seconds are always written last.
            string str = string.Empty;
            if(time.Days > 0)
            {
                str += time.Days + ":";
            }
            if(time.Hours > 0)
            {
                str += time.Hours + ":";
            }
            if (time.Minutes > 0)
            {
                str += time.Minutes + ":";
            }
            if (time.Seconds < 0)
            {
                str = "0";
            }
            str += time.Seconds;
            end_time.text = (str);
        }
        else
        {
            // Counts down to the coming midnight; at 23:30:15 the label reads "29:45".
            System.TimeSpan time  = System.DateTime.Now.TimeOfDay;
            System.TimeSpan endtime = new System.TimeSpan(24, 0, 0);

            time = endtime - time;

            string str = string.Empty;
            if (time.Hours > 0)
            {
                str += time.Hours + ":";
            }
            if (time.Minutes > 0)
            {
                str += time.Minutes + ":";
            }
            if (time.Seconds < 0)
            {
                str = "0";
            }
            str += time.Seconds;
            end_time.text = (str);
        }
	}

    void OnClose(GameObject obj)
    {
        OnReturn();
    }

    /// <summary>
    /// Closing returns to the register screen.
    /// </summary>
    void OnReturn()
    {
        UIManage.instance.ShowRegister();
    }
}
