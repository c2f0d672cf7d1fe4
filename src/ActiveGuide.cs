/*
 * A trigger zone that, when the player enters it, replaces GameGuide's current hint with the one
 * named by guideName. Guide types with underlying values 1 to 4 start the hint right away with no
 * target. Other guides that complete on a click first stop forward movement and the character's
 * animation. They then pass the object named controlName as the hint's target.
 */
using UnityEngine;

public class ActiveGuide : MonoBehaviour {

    public enum UI_Dock_Type
    {
        Dock_Type_Left,
        Dock_Type_Right,
        Dock_Type_Up,
        Dock_Type_Down
    }

    public GameGuide.CompleteConditions m_completeConditions;
    public GameGuide.GuideType guide;
    public UI_Dock_Type dockType;
    GameObject targetObj;
    public string controlName;
    public string guideName;
    public float time;

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            // The enum is cast to its underlying value; only values 1 through 4 take this branch.
            if (0 < (int)guide && (int)guide < 5)
            {
                GameGuide.instance.RemoveCurrentGuide();
                GameGuide.instance.m_curActiveGuideObj = GameGuide.instance.FindGuide(guideName);
                GameGuide.instance.ActiveCurrentGuide(guide, m_completeConditions, time, null);
            }
            else if (m_completeConditions == GameGuide.CompleteConditions.Click)
            {
                if (guide == GameGuide.GuideType.Guide_Type_Flying)
                {
                    // Before a flying guide starts, the game's m_mp is set to 100.
                    GameAttribute.gameAttribute.m_mp = 100;
                }
                
                if (PlayerForward.instance != null)
                {
                    PlayerForward.instance.StopMove();
                }
				if(Controller.instace != null)
				{
                	Controller.instace.GetComponent<AnimationManager>().StopAnimation();
				}
                GameGuide.instance.RemoveCurrentGuide();
                GameGuide.instance.m_curActiveGuideObj = GameGuide.instance.FindGuide(guideName);
                // GameObject.Find returns null when no active object has this name, so the guide
                // then gets a null target.
                targetObj = GameObject.Find(controlName);
                GameGuide.instance.ActiveCurrentGuide(guide, m_completeConditions, time, targetObj);
            }
            
        }
    }

    void OnTriggerExit(Collider col)
    {
    }
}
