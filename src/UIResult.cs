/*
 * Runs the end-of-run results panel. SetResult fills the labels and bonus rows with base amounts.
 * Once OnScoreAddComeUp and OnCoinAddComeUp start them, the score and coin labels count up toward
 * the totals in GameAttribute. FixedUpdate steps both counts through NumberAddEffect. The end of
 * the coin count, a Next click, or a run below the high score all lead to OnSkip, which jumps
 * everything to its final state and swaps Next for the confirm and share buttons. OnDefine leaves
 * for the player select level and clears the row effects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIResult : MonoBehaviour
{
    public UILabel m_txtScore;
    public GameObject m_txtDistance;
    public UILabel m_txtCoins;
    public UILabel m_txtHigh;
    public GameObject m_btnDefine;
    public GameObject m_ItemGrid;

    public GameObject m_coinTitle;
    public GameObject m_scoreTitle;

    public GameObject m_petScore;
    public GameObject m_equipScore;
    public GameObject m_actorScore;

    public GameObject m_highIcon;

    public GameObject m_petCoin;
    public GameObject m_equipCoin;
    public GameObject m_actorCoin;

    public UILabel m_txtPetScore;
    public UILabel m_txtEquipScore;
    public UILabel m_txtActorScore;

    public UILabel m_txtPetCoin;
    public UILabel m_txtEquipCoin;
    public UILabel m_txtActorCoin;

    public List<GameObject> m_effectlist;

    public GameObject m_btnNext;

    public GameObject m_btnShare;

    /// <summary>
    /// These are the values shown by the count-up labels. SetResult seeds them with the base
    /// amounts, and FixedUpdate moves them toward the totals.
    /// </summary>
    int score = 0;
    int coin = 0;

    /// <summary>
    /// OnScoreAddComeUp sets this flag, and it is cleared once the score reaches its total.
    /// m_scoreAddper is the count-up speed in units per second.
    /// </summary>
    bool m_isSocreCp = false;
    int m_scoreAddper = 0;

    bool m_isCoinCp = false;
    int m_coinAddper = 0;

    // Use this for initialization
    void Awake()
    {
        // The panel starts in the in-progress state: confirm and share are hidden and Next is
        // shown until OnSkip.
        ShowNext(true);
    }
    void Start()
    {
        UIEventListener.Get(m_btnDefine).onClick = OnDefine;
        UIEventListener.Get(m_btnNext).onClick = OnNext;
        UIEventListener.Get(m_btnShare).onClick = OnShare;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        if (m_isSocreCp)
        {
            // The target is read again from the shared totals on every step.
            int lastnum = (int)GameAttribute.gameAttribute.m_scoreAdd.AllAdd();
            if (NumberAddEffect(ref score, lastnum, m_txtScore, m_scoreAddper))
            {
                m_isSocreCp = false;
            }
        }

        if (m_isCoinCp)
        {
            int lastnum = (int)GameAttribute.gameAttribute.m_coinAdd.AllAdd();
            // The coins count up last, so their end ends the show once.
            if (NumberAddEffect(ref coin, lastnum, m_txtCoins, m_coinAddper))
            {
                m_isCoinCp = false;
                OnSkip();
            }
        }
    }

    /// <summary>
    /// 数值变化效果
    /// </summary>
    /// <param name="baseNum">改变效果的值</param>
    /// <param name="lastNum">改变的最终值</param>
    bool NumberAddEffect(ref int baseNum, int lastNum, UILabel lable, int add)
    {
        // As SetResult and OnSkip write them: coins with a plus sign, the score without.
        string format = lable == m_txtCoins ? "+{0}" : "{0}";
        // The label shows the value from before this step's increase, so the display trails by one
        // step until the else branch writes the exact total. The step is add times the frame time,
        // truncated, and never less than 1. With add 120 and a 0.02 s step it grows by 2; with add
        // 30 the product is 0.6, which truncates to 0 and is raised to 1.
        if (baseNum < lastNum)
        {
            lable.text = string.Format(format, baseNum);
            int newadd = (int)(add * Time.deltaTime);
            baseNum += (newadd <= 0 ? 1 : newadd);
            return false;
        }
        else
        {
            // Any overshoot from the last step is clamped back to the target, and true tells the
            // caller to stop.
            baseNum = lastNum;
            lable.text = string.Format(format, baseNum);
            return true;
        }
    }

    public void SetResult(int high, int distance, AttributeAdd coinsAdd, AttributeAdd scoreAdd)
    {
        // Starting from the base amounts means the count-up only adds the bonuses on top.
        score = Mathf.FloorToInt(scoreAdd.m_base);
        coin = Mathf.FloorToInt(coinsAdd.m_base);
        m_txtScore.text = string.Format("{0}", Mathf.FloorToInt(scoreAdd.m_base));
        m_txtDistance.GetComponent<UILabel>().text = string.Format("{0}m", distance);
        m_txtCoins.text = string.Format("+{0}", Mathf.FloorToInt(coinsAdd.m_base));
        m_txtHigh.text = Localization.Get("historyScore") + string.Format("：{0}", high);

        m_petScore.GetComponent<ResultEffect>().SetInfo((int)scoreAdd.m_pet, null);
        m_equipScore.GetComponent<ResultEffect>().SetInfo((int)scoreAdd.m_equip, null);

        List<string> scoreIcons = new List<string>();
        List<string> coinIcons = new List<string>();

        // Each used actor whose attribute is found adds its icon to both actor rows. The two lists
        // are separate objects with the same contents.
        foreach (var item in PlayerData.m_useActorList)
        {
            if (item.isUsed)
            {
                ActorAttribute attri = PlayerData.GetActorInfoByType(item.actorType);
                if (attri != null)
                {
                    scoreIcons.Add(attri.m_icon);
                    coinIcons.Add(attri.m_icon);
                }

            }
        }
        m_actorScore.GetComponent<ResultEffect>().SetInfo((int)scoreAdd.m_actor, scoreIcons);
        m_petCoin.GetComponent<ResultEffect>().SetInfo((int)coinsAdd.m_pet, null);
        m_equipCoin.GetComponent<ResultEffect>().SetInfo((int)coinsAdd.m_equip, null);
        m_actorCoin.GetComponent<ResultEffect>().SetInfo((int)coinsAdd.m_actor, coinIcons);

        // Of the six rows, only the pet score row is started here.
        m_petScore.GetComponent<ResultEffect>().StartEffect();

    }

    void OnDefine(GameObject obj)
    {
        if (obj == m_btnDefine)
        {
            SoundManager.instance.PlayingSound("ok");
            this.gameObject.SetActive(false);
            Globe.LoadLevel("UIPlayerSelect");
            PlayerData.m_isBack = true;

            m_petCoin.GetComponent<ResultEffect>().ClearAllEffect();
            m_equipCoin.GetComponent<ResultEffect>().ClearAllEffect();
            m_actorCoin.GetComponent<ResultEffect>().ClearAllEffect();
            m_petScore.GetComponent<ResultEffect>().ClearAllEffect();
            m_equipScore.GetComponent<ResultEffect>().ClearAllEffect();
            m_actorScore.GetComponent<ResultEffect>().ClearAllEffect();

            // The final score is reported under an event name built from the race index.
            Umeng.Analytics.Event("Race type" + PlayerData.m_gameIndex, score.ToString());
            Umeng.Analytics.EventEnd("Running");
        }
    }

    public void OnScoreAddComeUp(UILabel txtnum)
    {
        string text = txtnum.text;
        // The label's first character, a sign such as "+", is dropped, so "+120" gives a rate of
        // 120. Text that is not a number after that makes Convert throw.
        text = text.Remove(0, 1);
        m_scoreAddper = Convert.ToInt32(text);
        m_isSocreCp = true;
    }
    public void OnCoinAddComeUp(UILabel txtnum)
    {
        string text = txtnum.text;
        text = text.Remove(0, 1);
        Debug.Log(text);
        m_coinAddper = Convert.ToInt32(text);
        m_isCoinCp = true;
    }

    /// <summary>
    /// For false, only Next is hidden; OnSkip sets the other two buttons itself.
    /// </summary>
    void ShowNext(bool isShow)
    {
        if (isShow)
        {
            m_btnDefine.SetActive(false);
            m_btnShare.SetActive(false);
        }

        m_btnNext.SetActive(isShow);
    }

    void OnNext(GameObject obj)
    {
        OnSkip();
    }

    public void OnSkip()
    {

        // Zero durations make the title tweens finish at once.
        m_coinTitle.GetComponent<TweenPosition>().duration = 0;
        m_coinTitle.GetComponent<TweenAlpha>().duration = 0;
        m_scoreTitle.GetComponent<TweenPosition>().duration = 0;
        m_scoreTitle.GetComponent<TweenAlpha>().duration = 0;

        m_petCoin.GetComponent<ResultEffect>().StopAllEffect();
        m_equipCoin.GetComponent<ResultEffect>().StopAllEffect();
        m_actorCoin.GetComponent<ResultEffect>().StopAllEffect();
        m_petScore.GetComponent<ResultEffect>().StopAllEffect();
        m_equipScore.GetComponent<ResultEffect>().StopAllEffect();
        m_actorScore.GetComponent<ResultEffect>().StopAllEffect();

        // This overwrites a count-up in progress with the totals. The flags stay set until the
        // next FixedUpdate step finds the total reached and clears them, and for coins that step
        // calls OnSkip once more.
        score = (int)GameAttribute.gameAttribute.m_scoreAdd.AllAdd();
        coin = (int)GameAttribute.gameAttribute.m_coinAdd.AllAdd();
        m_txtScore.text = string.Format("{0}", Mathf.FloorToInt(score));
        m_txtCoins.text = string.Format("+{0}", Mathf.FloorToInt(coin));

        m_btnDefine.SetActive(true);
        m_btnShare.SetActive(true);
        ShowNext(false);
    }

    void OnShare(GameObject obj)
    {
        // The clicked share button is hidden while the share runs and shown again at the end of
        // Doshare, which is delayed by 0.3 s.
        obj.SetActive(false);
        Invoke("Doshare", 0.3f);
    }
    void Doshare()
    {
        Social.ShareDelegate sd = (Platform platform, int stCode, string errorMsg) =>
        {
            // Only status code 200 is logged as success; any other code logs the error message.
            if (stCode == 200)
            {
                Debug.Log("分享成功+++");
            }
            else
            {
                Debug.Log("分享失败+++" + errorMsg);
            }

        };
        // The share text is the localized template filled with the current total score, and it is
        // also escaped into the query string of the target link.
        var shareString = string.Format(Localization.Get("sharesocre"), (int)GameAttribute.gameAttribute.m_scoreAdd.AllAdd());
        Social.SetTargetUrl("http://share.example/rungame/wechat.php?title=" + Uri.EscapeDataString(shareString));
        Social.DirectShare(Platform.WEIXIN_CIRCLE, shareString, string.Empty, sd);

        m_btnShare.SetActive(true);
    }

    public void OnHighScore()
    {
        // Equalling the stored high score counts as a new high. Otherwise the show is cut short
        // through OnSkip.
        if (GameAttribute.gameAttribute.m_scoreAdd.AllAdd() >= PlayerData.historyHigh)
        {
            m_highIcon.SetActive(true);
        }
        else
        {
            OnSkip();
        }
    }
}
