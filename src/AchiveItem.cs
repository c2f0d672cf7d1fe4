/*
 * Keeps a UI grid of AchivePanel entries in step with AchiveManage.m_achiveList. A panel is
 * spawned from a Resources prefab for each entry. Removing one destroys it, rebuilds the whole
 * list from refreshed data and updates the assets. Disabling the panel plays a back sound and
 * returns to player selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchiveItem : MonoBehaviour {

    public GameObject m_scroll;
    public GameObject m_grid;

    List<AchivePanel> m_achiveList = new List<AchivePanel>();

    /// <summary>
    /// Set in Start and cleared on destroy, so it is null before Start runs.
    /// </summary>
    public static AchiveItem instance = null;

    void Awake()
    {
    }

	// Use this for initialization
	void Start () {
        instance = this;
	}

    void OnDestroy()
    {
        instance = null;
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
        // Switching to the task or treasure tab hides this list inside the open screen.
        if (transform.parent.gameObject.activeSelf) return;
        SoundManager.instance.PlayingSound("back");

        UIManage.instance.ShowSelectPlayer();
    }

	// Update is called once per frame
	void Update () {
	}

    public void UpdatePoint()
    {
        
    }

    public void AddAchive(AchiveInfo ai)
    {
        GameObject prefab = Resources.Load<GameObject>("Prefabs/UI/AchivePanel");
        GameObject obj = NGUITools.AddChild(m_grid, prefab);
        AchivePanel panel = obj.GetComponent<AchivePanel>();

        panel.SetAchive(ai);
        m_achiveList.Add(panel);
    }

    public void RemoveAchive(AchivePanel ap)
    {
        m_achiveList.Remove(ap);
        Destroy(ap.gameObject);

        // Flags the grid to re-lay out; Destroy only takes effect at frame end.
        m_grid.GetComponent<UIGrid>().repositionNow = true;

        // Rebuilds every panel from refreshed data, so the list above is recreated anyway.
        instance.UpdateAchiveState();
        UIManage.instance.UpdateAssets();
    }

    public void UpdateAchiveState()
    {
        // update data
        AchiveManage.UpdateList();

        // delete old
        foreach (AchivePanel item in m_achiveList)
        {
            // Old objects remain until frame end, briefly sharing the grid with the new children.
            Destroy(item.gameObject);
        }

        m_achiveList.Clear();

        // add item
        foreach (AchiveInfo info in AchiveManage.m_achiveList)
        {
            AddAchive(info);            
        }

        m_grid.GetComponent<UIGrid>().repositionNow = true;

        UpdatePoint();
    }

    public void UpdateAchiveList()
    {
        // Reuses grid child i when it exists and adds one only once i reaches childCount, e.g. 3
        // children and 5 entries add two.
        for (int i = 0; i < AchiveManage.m_achiveList.Count; i++)
        {
            GameObject obj = null;
            if (m_grid.transform.childCount <= i)
            {
                obj = NGUITools.AddChild(
                    m_grid, 
                    Resources.Load<GameObject>("Prefabs/UI/AchivePanel"));
            }
            else
            {
                obj = m_grid.transform.GetChild(i).gameObject;
            }

            AchivePanel panel = obj.GetComponent<AchivePanel>();
            obj.SetActive(true);
            panel.SetAchive(AchiveManage.m_achiveList[i]);
        }

        m_grid.GetComponent<UIGrid>().repositionNow = true;

        UpdatePoint();
    }

    void OnOpenBox(GameObject obj)
    {
    }
}
