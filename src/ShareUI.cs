/*
 * Pop-up that shows one of five share texts and shares a screenshot of itself. SetInfo picks the
 * entry and the optional close callback, then opens the panel. The share button hides both buttons
 * and captures the screen. 0.3 seconds later, Doshare posts the picture with the same localized
 * text through Social.DirectShare. Closing runs the callback once and hides the panel.
 */
using UnityEngine;

public class ShareUI : MonoBehaviour {
    public GameObject m_txtDec;
    public GameObject m_imgModal;
    public GameObject m_imgSling;
    public GameObject m_imgGether;

    public UIEventListener m_btnShare;
    public UIEventListener m_btnClose;

    public delegate void VoidDelegate();
    VoidDelegate m_voidDelagate;

    int m_index;

    string[] m_strImg;
    /// <summary>
    /// Indexed like m_strImg, plus a fifth key for index 4, which has no medal image.
    /// </summary>
    string[] m_strLocal;

    void Awake()
    {
        m_strImg = new string[]
        {
            "medal_yoyo",
            "medal_tutu",
            "medal_lala",
            "medal_titi"
        };

        m_strLocal = new string[]
        {
            "shareyoyo",
            "sharetutu",
            "sharelala",
            "sharetiti",
            "shareall"
        };
    }

    // Use this for initialization
	void Start () {
        m_btnShare.onClick = OnBtnShare;
        m_btnClose.onClick = OnBtnClose;
	}

    /// <summary>
    /// index must be 0 to 4: 0 to 3 show a single medal sprite and 4 the combined picture.
    /// </summary>
    public void SetInfo(int index,VoidDelegate voidDelagate = null)
    {
        m_index = index;
        gameObject.SetActive(true);
        m_voidDelagate = voidDelagate;
        m_txtDec.GetComponent<UILabel>().text = Localization.Get(m_strLocal[index]);

        if (index < 4)
        {
            m_imgSling.SetActive(true);
            m_imgGether.SetActive(false);
            m_imgModal.GetComponent<UISprite>().spriteName = m_strImg[index];
        }
        else
        {
            m_imgSling.SetActive(false);
            m_imgGether.SetActive(true);
        }
    }

    private void OnBtnShare(GameObject obj)
    {
        // Both buttons are hidden so that the screenshot, taken at the end of this frame, catches
        // only the pop-up; they are shown again after the share call.
        m_btnShare.gameObject.SetActive(false);
        m_btnClose.gameObject.SetActive(false);
        Application.CaptureScreenshot("Sceenshot.png");
        Invoke("Doshare", 0.3f);
    }

    private void OnBtnClose(GameObject obj)
    {
        // The callback is cleared after it runs, so it fires once per SetInfo.
        if (m_voidDelagate != null)
        {
            m_voidDelagate();
            m_voidDelagate = null;
        }
        gameObject.SetActive(false);
    }

    private void Doshare()
    {
        Social.ShareDelegate shareDelegate = (Platform platform, int stCode, string errorMsg) =>
        {
            //  以下代码不保证一定在Unity主线程中执行，需要开发者自行处理多线程问题
            if (stCode == Social.STCode.Success)
            {
                Debug.Log("分享成功+++");
            }
            else
            {
                Debug.Log("分享失败+++" + errorMsg);
            }
        };
        Social.DirectShare(Platform.WEIXIN_CIRCLE,
            Localization.Get(m_strLocal[m_index]),
            Application.persistentDataPath + "/Sceenshot.png",
            shareDelegate);
        // The buttons come back as soon as DirectShare returns, without waiting for the share
        // result.
        m_btnShare.gameObject.SetActive(true);
        m_btnClose.gameObject.SetActive(true);
    }
}
