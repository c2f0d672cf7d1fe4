/*
 * Plays a treasure-box opening, then flies each reward icon from startobj to the spot the icon had
 * in the scene, one icon after another. AddItem fills items and dresses the matching icon slot.
 * OnEnable schedules Open one second later. Open starts the box animation and, after anim_delay,
 * the FlyItem chain. fly counts the icons launched so far, and isEndAllAnimation marks that the
 * chain is over or was skipped; FlyItem, EndAllAnimation and OnDefine all read both. The first
 * button press snaps every remaining icon into place, and the second shows the result.
 */
using UnityEngine;
using System.Collections.Generic;

public class OpenTBox : MonoBehaviour {
    public GameObject m_btnDefine;
    public UILabel m_num;
    public BoxAniManage boxani;
    public GameObject startobj;
    private bool isEndAllAnimation = false;
    private int fly = 0;
    public List<int> items = new List<int>();
    public UISprite[] item_icon = new UISprite[12];
    /// <summary>
    /// Filled in Start from each icon's authored local position; element i is where icon i lands.
    /// </summary>
    public Vector3[] targetpos = new Vector3[12];
    public float run_time = 0.5f;
    public float anim_delay = 0.7f;

	// Use this for initialization
    void Start () {
        int i = 0;
        foreach (UISprite sp in item_icon)
        {
            sp.gameObject.SetActive(false);
            // Set on an array element changes the stored vector in place, so the target is
            // recorded before the icon is hidden.
            targetpos[i].Set(sp.gameObject.transform.localPosition.x, sp.gameObject.transform.localPosition.y, sp.gameObject.transform.localPosition.z);
            ++i;
        }
        UIEventListener.Get(m_btnDefine).onClick = OnDefine;
	}

    void OnEnable()
    {
        Invoke("Open",1f);
        // Cleared so that the scheduled Open and the FlyItem chain can run again on each enable.
        isEndAllAnimation = false;
        m_num.text = string.Format("×{0}", UIPlayManage.instance.m_relive.GetComponent<UIRelive>().m_treasureBoxNum);
    }

    private void OnDefine(GameObject obj)
    {
        if(isEndAllAnimation)
            UIPlayManage.instance.ShowReuslt(true);
        else
        {
            isEndAllAnimation = true;
            int start = 0;
            //防呆处理
            if (fly > 0)
            {
                start = fly-1;
                item_icon[start].GetComponent<TweenPosition>().duration = 0;
            }
            else
                boxani.SetAnimationFrame(0.95f);

            // isEndAllAnimation is now true, so FlyItem launches no further icon and this loop
            // alone places the rest.
            for (;start < items.Count;start++)
            {
                item_icon[start].gameObject.SetActive(true);
                item_icon[start].transform.localPosition = targetpos[start];
            }
        }
    }
	// Update is called once per frame
    void Update () {
	
	}

    /// <summary>
    /// Each finished tween calls EndAllAnimation, which flies the next one, so rewards go out one
    /// after another; an id of -1 halts the chain.
    /// </summary>
    void FlyItem()
    {
        if (false == isEndAllAnimation && items.Count > fly && items[fly]!=-1)
        {
            item_icon[fly].gameObject.SetActive(true);
            TweenPosition tween = TweenPosition.Begin(item_icon[fly].gameObject, run_time, targetpos[fly]);
            tween.worldSpace = false;
            Vector3 pos = item_icon[fly].gameObject.transform.localPosition;
            pos.Set(startobj.transform.localPosition.x, startobj.transform.localPosition.y, startobj.transform.localPosition.z);
            // The tween runs in local space, from startobj's local position to the stored target.
            tween.from.Set(startobj.transform.localPosition.x, startobj.transform.localPosition.y, startobj.transform.localPosition.z);
            tween.Play(true);
            // The finish flies the next icon, or, when this one ends the list, sets
            // isEndAllAnimation to true.
            tween.SetOnFinished(EndAllAnimation);
            ++fly;
        }
    }

    /// <summary>
    /// Runs when a tween finishes; by then fly already points past the icon that finished.
    /// </summary>
    void EndAllAnimation()
    {
        if (fly >= items.Count)
            isEndAllAnimation = true;
        else
            FlyItem();
    }

    public void HideAll()
    {
        foreach (UISprite sp in item_icon)
        {
            sp.gameObject.SetActive(false);
        }
    }

    public void Open()
    {
        if (!isEndAllAnimation)
        {
            HideAll();
            boxani.Open();
            GameObject template = Resources.Load<GameObject>("Effect/Prefebs/baoxiang");
            GameObject effect = (GameObject)GameObject.Instantiate(template, Vector3.zero, Quaternion.identity);
            effect.transform.parent = boxani.transform; ;
            effect.transform.localPosition = new Vector3(0.056f, 0.52f, 0.05f);
            effect.transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
            effect.layer = 11;
            effect.transform.GetChild(0).gameObject.layer = 11;
            effect.transform.GetChild(1).gameObject.layer = 11;

            // Restarts the chain at the first item.
            fly = 0;
            Invoke("FlyItem",anim_delay);
        }
    }
    public void AddItem(int id, int num)
    {
        ItemInfo info = ItemData.GetItemInfoByID(id);

        // Ids with no item info are not added, which keeps items and icon slots in step; the new
        // item's slot is items.Count - 1. Stuff items get the parts frame and all others the item
        // frame.
        if (info != null)
        {
            items.Add(id);
            if (info.m_type == ItemType.Item_Type_Stuff)
            {
                item_icon[items.Count - 1].GetComponent<FlyItem>().chip_.GetComponent<UISprite>().spriteName = "bg_parts";
            }
            else
            {
                item_icon[items.Count - 1].GetComponent<FlyItem>().chip_.GetComponent<UISprite>().spriteName = "bg_item";
            }

            item_icon[items.Count - 1].GetComponent<FlyItem>().number_.text = "x" + num.ToString();
            item_icon[items.Count - 1].GetComponent<UISprite>().spriteName = info.m_icon;
        }
    }
}
