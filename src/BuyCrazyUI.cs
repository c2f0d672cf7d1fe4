/*
 * Panel for a paid package. Buy starts Recharge with 4 and the stored callbacks, then hides the
 * panel whatever the outcome; Close resumes play and hides it.
 */
using UnityEngine;

public class BuyCrazyUI : MonoBehaviour
{
    public UIEventListener m_btnBuyCrazy; //购买疯狂礼包
    public UIEventListener m_btnClose; //关闭反馈页面

    /// <summary>
    /// Set through ShowBuyCrazyUI; without it, Buy only logs an error.
    /// </summary>
    [HideInInspector]
    public Recharge.RechargeCallback m_rechargeCallback;
    public Recharge.RechargeCallback m_failedCallback;

    void Start()
    {
        m_btnBuyCrazy.onClick = OnBtnBuyCrazy;
        m_btnClose.onClick = OnBtnClose;
    }

    private void OnBtnClose(GameObject obj)
    {
        UIGamePlay.instance.ShowResume(true);
        UIPlayManage.instance.ShowBuyCrazyUI(false, null, null);
    }

    private void OnBtnBuyCrazy(GameObject obj)
    {
        if (m_rechargeCallback != null)
        {
            Recharge.instance.CallRecharge(4, m_rechargeCallback, m_failedCallback);
        }
        else
        {
            Debug.LogError("m_rechargeCallback = null");
        }

        UIPlayManage.instance.ShowBuyCrazyUI(false, null, null);
    } 
}
