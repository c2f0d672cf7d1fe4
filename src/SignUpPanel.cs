/*
 * Sign-up panel for one of the two entries of the selected game. The slot is m_selectGame * 2 +
 * m_gameIndex, so game 1 with m_gameIndex 0 is slot 2. Update checks PlayerData every frame and
 * shows either the signed-up text or the cost. Signing up needs a network connection. A slot
 * already signed up goes straight to the rank info. Otherwise the cost is taken locally and the
 * sign-up request is sent, and the callback stores the returned statuses before showing the rank
 * info. If the cost can't be paid, a purchase prompt opens, for gold or for the other currency.
 */
using UnityEngine;

public class SignUpPanel : MonoBehaviour {
    public GameObject m_txtCost;
    public GameObject m_txtSuccess;
    public GameObject m_btnSignUp;
    public GameObject m_btnClose;
    public CostType m_costType;
    public int m_costValue;
    public int m_gameIndex;

    void Start()
    {
        // The waiting indicator shown here is hidden by OnSignUnStatus when the status answer
        // arrives.
        UIManage.instance.ShowWaiting(true);
        UIEventListener.Get(m_btnClose).onClick = OnClose;
        UIEventListener.Get(m_btnSignUp).onClick = OnSignUp;
        CheckSignupStatues();
    }

    void OnSignUnStatus(int[] result)
    {
        UIManage.instance.ShowWaiting(false);
        PlayerData.m_signupStatus = result;
    }

    void OnEnable()
    {
         NetworkManger.RequestSignupStatus(OnSignUnStatus);
         if(this.enabled)
         {
             CheckSignupStatues();
         }
    }

    public void CheckSignupStatues()
    {
        int i = (int)PlayerData.m_selectGame * 2 + m_gameIndex;

        if (PlayerData.GameIsSingUp(i))
        {
            m_txtSuccess.SetActive(true);
            m_txtCost.SetActive(false);
        }
        else
        {
            m_txtSuccess.SetActive(false);
            m_txtCost.SetActive(true);
        }
    }

	// Update is called once per frame
	void Update () {
        CheckSignupStatues();
	}

    void OnClose(GameObject obj)
    {
        OnReturn();
    }

    void OnSignUp(GameObject obj)
    {
        if (NetworkManger.CheckNetworkconnection())
        {
            int gameIndex = (int)PlayerData.m_selectGame * 2 + m_gameIndex;
            // Stored so the rank screen knows which slot to load.
            PlayerData.m_gameIndex = gameIndex;
            if (PlayerData.GameIsSingUp(gameIndex))
            {
                UIManage.instance.ShowRankInfo();
            }
            else
            {
                // The cost is taken before the request is sent, and only a successful payment
                // sends it.
                bool isok = PlayerData.TakeCost(m_costType, m_costValue);
                if (isok)
                {
                    UIManage.instance.ShowWaiting(true);
                    NetworkManger.SignupOnSignup(SignUpCallback, gameIndex);
                }
                else
                {
                    if (m_costType == CostType.Cost_Type_Gold)
                        UIManage.Pay15MB(false);
                    else
                        diamondpanel.Pay10MB(false);
                }
            }
        }
        else
        {
            UIMessageBox.instance.ShowMessageOK(Localization.Get("network"), null);
        }
    }

    void SignUpCallback(int[] result)
    {
        UIManage.instance.ShowWaiting(false);
        PlayerData.m_signupStatus = result;

        UIManage.instance.ShowRankInfo();
    }

    void OnReturn()
    {
        UIManage.instance.ShowWelcome();
    }
}
