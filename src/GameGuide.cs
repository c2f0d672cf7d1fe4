/*
 * Shows one tutorial hint at a time and decides when it closes. m_curActiveGuideObj must point at
 * the hint before ActiveCurrentGuide runs, because Start clears it; that call records the hint
 * type, the close condition, the timer and an optional control object. Update checks every frame:
 * swipe hints close when the controller reports the matching direction, and Timer hints count
 * down. Click hints pause the game and take over the control's onClick, so that CheckCompleteClick
 * can resume play and forward the tap. RemoveCurrentGuide restores the handler and hides the hint.
 */
using UnityEngine;

public class GameGuide : MonoBehaviour
{
    public enum GuideType
    {
        /// <summary>
        /// Has no explicit value, so it is 0 like the Start markers, and Update treats 0 as no
        /// active hint.
        /// </summary>
        Guide_Type_None,
        Guide_Type_Scene_Start = 0,
        Guide_Type_Scene_Direction_Start = 0,
        Guide_Type_ShiftLeft = 1,
        Guide_Type_ShiftRight = 2,
        Guide_Type_ShiftUp = 3,
        Guide_Type_ShiftDown = 4,
        /// <summary>
        /// The markers share values with real members, so the range check in Update counts only the
        /// values 1 to 4 as swipe hints.
        /// </summary>
        Guide_Type_Scene_Direction_End = 4,
        Guide_Type_Flying	=	5,
        Guide_Type_Magnet	=	6,
        Guide_Type_Crazying	=	7,
        Guide_Type_Scene_End = 7,
        Guide_Type_UI_Start = 7,
        Guide_Type_UI_End = 7,
        Guide_Type_Max = 8
    }

    public enum CompleteConditions
    {
        None,
        Slide,
        Click,
        Timer
    };

    private string[] guideTypeText = {"LeftGuide","RightGuide","UpGuide","DownGuide"};
    public static GameGuide instance = null;

    /// <summary>
    /// The control widget's depth before a Click hint changed it.
    /// </summary>
    private int m_lastDepth;
    private float m_guideTime;
    private GuideType m_guideType;
    private GameObject m_controlObj;

    [HideInInspector]
    public GameObject m_curActiveGuideObj;
    private CompleteConditions m_completeConditions;

    /// <summary>
    /// The control's own onClick handler, kept while CheckCompleteClick replaces it.
    /// </summary>
    private UIEventListener.VoidDelegate m_oldEventDelegate;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        m_curActiveGuideObj = null;
        m_guideType = GuideType.Guide_Type_None;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_guideType != GuideType.Guide_Type_None)
        {
            // For example, ShiftUp is 3, and 0 < 3 <= 4, so it waits for a swipe and its timer is
            // never counted down.
            if ((int)GuideType.Guide_Type_Scene_Direction_Start < (int)m_guideType && (int)m_guideType <= (int)GuideType.Guide_Type_Scene_Direction_End)
            {
                // The hint's enum value is passed as the direction to test.
                if (Controller.instace.IsRightDirection((Controller.DirectionInput)m_guideType))
                {
                    RemoveCurrentGuide();
                }
            }
            else if (m_completeConditions == CompleteConditions.Timer)
            {
                m_guideTime -= Time.deltaTime;
                if (m_guideTime <= 0)
                {
                    RemoveCurrentGuide();
                }
            }
        }
    }

    public void ActiveCurrentGuide(GuideType type, CompleteConditions cc, float time, GameObject control = null)
    {
        m_guideType = type;
        m_guideTime = time;
        m_completeConditions = cc;
        m_curActiveGuideObj.SetActive(true);
        m_controlObj = control;
        if (cc == CompleteConditions.Click)
        {
            m_controlObj.SetActive(true);
            GameAttribute.gameAttribute.Pause(true);
            m_lastDepth = m_controlObj.GetComponent<UIWidget>().depth;
            // For example, a hint widget at depth 10 puts the control at depth 9.
            m_controlObj.GetComponent<UIWidget>().depth = m_curActiveGuideObj.GetComponent<UIWidget>().depth - 1;
            m_oldEventDelegate = UIEventListener.Get(m_controlObj).onClick;
            UIEventListener.Get(m_controlObj).onClick = CheckCompleteClick;
        }
    }

    public void CheckCompleteClick(GameObject go)
    {
        if (Controller.instace != null)
            Controller.instace.GetComponent<AnimationManager>().ResumeAnimation();
        if (PlayerForward.instance != null)
            PlayerForward.instance.Resume();
        UIGamePlay.instance.m_isUseCrazy = true;
        m_controlObj.GetComponent<UIWidget>().depth = m_lastDepth;
        GameAttribute.gameAttribute.Resume();
        // Forwards the tap to the handler that was on the control before the hint.
        m_oldEventDelegate(m_controlObj);
        RemoveCurrentGuide();
    }

    public void RemoveCurrentGuide()
    {
        if (m_controlObj != null)
        {
            // This must run before the condition is reset below, or the tap check would stay on
            // the control.
            if (m_completeConditions == CompleteConditions.Click)
            {
                UIEventListener.Get(m_controlObj).onClick = m_oldEventDelegate;
                m_oldEventDelegate = null;
            }
        }
        m_completeConditions = CompleteConditions.None;
        m_guideType = GuideType.Guide_Type_None;
        if (m_curActiveGuideObj != null)
        {
            m_curActiveGuideObj.SetActive(false);
            m_curActiveGuideObj = null;
        }

        m_controlObj = null;
    }

    public GameObject FindGuide(string name)
    {
        // Searches only direct children and their children; a matching child wins over its own
        // children, and null means nothing matched.
        for (int j = 0; j < gameObject.transform.childCount; ++j)
        {
            GameObject father = gameObject.transform.GetChild(j).gameObject;

            if (father.name == name)
            {
                return father;
            }

            for (int i = 0; i < father.transform.childCount; ++i)
            {
                if (father.transform.GetChild(i).gameObject.name == name)
                {
                    return father.transform.GetChild(i).gameObject;
                }
            }
        }
        return null;
    }
}
