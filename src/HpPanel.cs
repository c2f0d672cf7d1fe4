/*
 * Shows health as a row of heart toggles.
 */
using UnityEngine;
using System.Collections.Generic;

public class HpPanel : MonoBehaviour
{
    public List<GameObject> m_heartIcon;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Turns on the first hp hearts and turns the rest off, e.g. hp 3 with five hearts lights
    /// hearts 0 to 2; hp at or below 0 clears them all.
    /// </summary>
    public void SetCurHp(int hp)
    {
        for (int i = 0; i < m_heartIcon.Count; ++i)
        {
            UIToggle toggle = m_heartIcon[i].GetComponent<UIToggle>();
            toggle.value = false;
            if (hp > i)
            {
                toggle.value = true;
            }
        }
    }
}
