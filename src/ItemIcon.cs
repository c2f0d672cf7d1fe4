/*
 * Fills or blanks one item slot's sprite and count label. SetItem shows the count as xN, e.g. x5,
 * and ClearItem empties both.
 */
using UnityEngine;

public class ItemIcon : MonoBehaviour
{
    public GameObject m_itemIcon;
    public GameObject m_itemNum;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Neither GetComponent result is checked, so the two objects need a UISprite and a UILabel
    /// respectively.
    /// </summary>
    public void SetItem(string icon, int num)
    {
        UISprite sprite = m_itemIcon.GetComponent<UISprite>();
        sprite.spriteName = icon;
        UILabel label = m_itemNum.GetComponent<UILabel>();
        label.text = string.Format("x{0}",num);
    }
    public void ClearItem()
    {
        UISprite sprite = m_itemIcon.GetComponent<UISprite>();
        sprite.spriteName = string.Empty;
        UILabel label = m_itemNum.GetComponent<UILabel>();
        label.text = string.Empty;
    }
}
