using UnityEngine;

/// <summary>
/// One row of the leaderboard; rank holds the 1-based position set by the list.
/// </summary>
public class RankInstance : MonoBehaviour {
    public int rank;
    public UILabel name_;
    public UILabel score_;
    public UILabel pos_;

    public UIEventListener btnShare_;

	// Use this for initialization
	void Start () {
        btnShare_.onClick = OnBtnShare;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnBtnShare(GameObject obj)
    {
        // The share button is hidden before the screenshot is taken so that it is not in the
        // picture. The capture is written at the end of this frame, before Doshare sends it.
        btnShare_.gameObject.SetActive(false);
        Application.CaptureScreenshot("Sceenshot.png");
        Invoke("Doshare", 0.3f);
    }

    private void ShowShareButton()
    {
        btnShare_.gameObject.SetActive(true);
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
        // rank is already 1-based.
        string desSring = string.Format(Localization.Get("sharepk"),rank);
        Social.DirectShare(Platform.WEIXIN_CIRCLE,
            desSring,
            Application.persistentDataPath + "/Sceenshot.png",
            shareDelegate);
        btnShare_.gameObject.SetActive(true);
    }
}
