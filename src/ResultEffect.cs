/*
 * Shows a reward line made of a "+num" label, up to m_iconlist.Count icons, and an effect object
 * placed beside the label. SetInfo fills them in. StartEffect fades the line in with its
 * TweenAlpha, StopAllEffect shows it at once without the effect, and ClearAllEffect hides it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultEffect : MonoBehaviour {
    public GameObject m_effect;
    public UILabel m_txtNum;
    public List<UISprite> m_iconlist;

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetInfo(int num,List<string> iconlist = null)
    {
        m_txtNum.text = string.Format("+{0}", num);
        // With a null list, the icons and positions stay as they were; only the number changes.
        if(iconlist!=null)
        {
            for(int i = 0;i<m_iconlist.Count;i++)
            {
                m_iconlist[i].gameObject.SetActive(false);
            }
            for(int i = 0;i<iconlist.Count;i++)
            {
                if(i < m_iconlist.Count)
                {
                    m_iconlist[i].gameObject.SetActive(true);
                    m_iconlist[i].spriteName = iconlist[i];
                }
            }

            // Names past the last slot are dropped, and the label moves only when every name
            // fitted. It sits 80 past the last used icon plus half the first icon's width: a last
            // icon at x = 100 with width 60 gives x = 210. The effect then sits half the label's
            // width to the left of that.
            if (iconlist.Count <= m_iconlist.Count )
            {
                Vector3 pos = m_txtNum.transform.localPosition;

                int endi = iconlist.Count > 0 ? iconlist.Count - 1 : 0;
                pos.x = m_iconlist[endi].transform.localPosition.x + m_iconlist[0].width / 2 + 80;
                m_txtNum.transform.localPosition = pos;

                pos.x -= m_txtNum.width / 2f;

                m_effect.transform.localPosition = pos;
            }
        }
    }

    public void StartEffect()
    {
        m_effect.SetActive(true);
        // Resetting first makes each call replay the fade from the start.
        this.GetComponent<TweenAlpha>().ResetToBeginning();
        this.GetComponent<TweenAlpha>().duration = 0.5f;
        this.GetComponent<TweenAlpha>().delay = 0.2f;
        this.GetComponent<TweenAlpha>().enabled = true;

        gameObject.SetActive(true);
    }

    public void StopAllEffect()
    {
        m_effect.SetActive(false);
        this.GetComponent<TweenAlpha>().duration = 0;
        this.GetComponent<UISprite>().alpha = 1;
        this.GetComponent<TweenAlpha>().enabled = false;

        gameObject.SetActive(true);
    }

    public void ClearAllEffect()
    {
        m_effect.SetActive(false);
        gameObject.SetActive(false);
    }
}
