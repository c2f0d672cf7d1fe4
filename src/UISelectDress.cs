/*
 * Fills an NGUI grid with one EquipPanel per item in the chosen dress category, marks the item the
 * selected actor is trying on, and draws the three category tabs as a radio group. A category tab
 * calls SelectDress, which rebuilds the grid only when the category changes. RefreshDressUI and
 * RefreshEquipNumByID update the existing panels, and other code can reach them through the static
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 试穿UI，放了个NGUI的Grid和拖动
/// </summary>
public class UISelectDress : MonoBehaviour
{
    /// <summary>
    /// DressHat to DressOrnament are 0 to 2 and index m_ltItemType directly. DressNone only marks
    /// that nothing is selected yet.
    /// </summary>
    public enum DressType
    {
        DressNone = -1,
        DressHat,
        DressCloths,
        DressOrnament
    }
    public GameObject m_btnHat;
    public GameObject m_btnCloth;
    public GameObject m_btnNeck;
    public GameObject m_scroll;
    public GameObject m_grid;
    public GameObject m_btnDefine;
    public GameObject m_EquipPanelPref;

    public List<GameObject> m_Progress;

    protected DressType m_DressType;
    [HideInInspector]
    public List<EquipPanel> m_ltEquipPanel = new List<EquipPanel>();

    protected List<ItemType> m_ltItemType = new List<ItemType>();

    [HideInInspector]
    public static UISelectDress instance = null;

    void Awake()
    {
        // The order matters because the list is indexed by DressType: hats map to Item_Type_Max,
        // clothes to Item_Type_Clothes and ornaments to Item_Type_Ornament.
        m_ltItemType.Add(ItemType.Item_Type_Max);
        m_ltItemType.Add(ItemType.Item_Type_Clothes);
        m_ltItemType.Add(ItemType.Item_Type_Ornament);

        // Starting at DressNone makes the first SelectDress call with a real category rebuild the
        // grid.
        m_DressType = DressType.DressNone;
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_btnHat).onClick = OnHat;
        UIEventListener.Get(m_btnCloth).onClick = OnCloth;
        UIEventListener.Get(m_btnNeck).onClick = OnNeck;
        UIEventListener.Get(m_btnDefine).onClick = OnDefine;
        RefreshDressUI();

    }
    // Update is called once per frame
    void Update()
    {

    }

    void OnDefine(GameObject obj)
    {
        if (obj == m_btnDefine)
        {
            OnReturn();
        }
    }

    void OnReturn()
    {
        m_DressType = DressType.DressNone;
        SoundManager.instance.PlayingSound("back");
        UIManage.instance.ShowSelectPlayer();
    }

    void OnHat(GameObject obj)
    {
        SoundManager.instance.PlayingSound("ok");
        SelectDress(DressType.DressHat);
    }

    void OnCloth(GameObject obj)
    {
        SoundManager.instance.PlayingSound("ok");
        SelectDress(DressType.DressCloths);
    }

    void OnNeck(GameObject obj)
    {
        SoundManager.instance.PlayingSound("ok");
        // The ornament tab only shows a message and does not open the ornament list.
        UIJumpText.instance.ShowJumpText(Localization.Get("equipunlock"), new Color(), 2f, 35);
    }

    void OnTurnLeft(GameObject obj)
    {

    }

    void OnTurnRight(GameObject obj)
    {

    }

    public void SelectDress(DressType type)
    {
        // Selecting the current category again does nothing, so the panels and scroll position
        // stay as they are.
        if (m_DressType != type)
        {
            if (m_scroll != null)
            {
                Vector3 v3 = m_scroll.transform.localPosition;
                v3.x = 0;
                m_scroll.transform.localPosition = v3;
            }

            m_DressType = type;
            UIGrid uiGrid = m_grid.GetComponent<UIGrid>();

            List<ItemInfo> ltInfo = ItemData.GetItemListByType(m_ltItemType[(int)type]);
            GameObject obj = null;

            // Destroy takes effect at the end of the frame, so the old children still exist while
            // the new panels are added beside them.
            m_ltEquipPanel.Clear();
            for (int i = 0; i < uiGrid.transform.childCount; i++)
            {
                GameObject item = uiGrid.transform.GetChild(i).gameObject;
                Destroy(item);
                uiGrid.Reposition();
            }


            for (int i = 0; i < ltInfo.Count; i++)
            {
                obj = NGUITools.AddChild(m_grid, m_EquipPanelPref);
                // Panels are placed 220 units apart along x, in the order ItemData returns them.
                obj.transform.localPosition = new Vector3(i * 220, 0, 0);
                EquipPanel panel = obj.GetComponent<EquipPanel>();
                panel.SetEquipInfo(ltInfo[i]);
                panel.AutoMerge();
                m_ltEquipPanel.Add(panel);
            }

            DressEquipInList();

            RadioButton(type);
        }
    }

    public void RefreshDressUI()
    {
        DressEquipInList();
    }

    public void DressEquipInList()
    {
        ActorSaveData info = PlayerData.GetSelectActor();

        // Clothes is the default, so both DressNone and DressCloths compare against tryOnCloth.
        int equipId = info.tryOnCloth;
        if (m_DressType == DressType.DressOrnament)
        {
            equipId = info.tryOnOrnament;
        }
        else if (m_DressType == DressType.DressHat)
        {
            equipId = info.tryOnHat;
        }

        for (int i = 0; i < m_ltEquipPanel.Count; i++)
        {
            m_ltEquipPanel[i].RefreshIcon();
            // Every marker is switched off first, so only panels whose id matches the try-on id
            // end up marked.
            m_ltEquipPanel[i].m_warm.SetActive(false);
            if (equipId == m_ltEquipPanel[i].m_equipID)
            {
                m_ltEquipPanel[i].m_warm.SetActive(true);
            }
        }
    }

    public void RefreshEquipNumByID(int id)
    {
        for (int i = 0; i<m_ltEquipPanel.Count; i++)
        {
            // The search stops at the first panel with that id.
            if(id == m_ltEquipPanel[i].m_equipID)
            {
                m_ltEquipPanel[i].RefreshEquipNum();
                break;
            }
        }
    }

    void RadioButton(DressType type)
    {
        // The selected tab gets depth 3 and the others 0, which draws it above its neighbours.
        m_btnHat.GetComponent<UISprite>().depth = type == DressType.DressHat ? 3 : 0;
        m_btnCloth.GetComponent<UISprite>().depth = type == DressType.DressCloths ? 3 : 0;
        m_btnNeck.GetComponent<UISprite>().depth = type == DressType.DressOrnament ? 3 : 0;
    }

}
