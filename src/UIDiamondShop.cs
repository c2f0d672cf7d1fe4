/*
 * Builds one diamond_Show entry under the grid for each DiamondInfo. Umeng page timing runs from
 * Start to OnDestroy. Closing goes through whichever UI manager instance exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDiamondShop : MonoBehaviour 
{
	public GameObject m_btnClose = null;
	public GameObject m_grid = null;
	private List<diamondpanel> m_diamondList = new List<diamondpanel>();
	// Use this for initialization
	void Start () 
	{ 
		Umeng.Analytics.PageBegin("DiamondShop");
		UIEventListener.Get(m_btnClose).onClick = OnClose; 
        Debug.Log(string.Format("Diamond list Count {0}",DiamondData.GetDiamondList().Count)); 
		foreach(DiamondInfo info in DiamondData.GetDiamondList()) 
		{ 
			Debug.Log(string.Format("Diamond id is {0}",info.m_id));
			AddDiamondInfo(info);              
        } 
	}
	
	void OnDestroy()
	{
		Umeng.Analytics.PageEnd("DiamondShop"); 
	}
	// Update is called once per frame
	
	void Update () {
	
	}	
	private void OnClose(GameObject obj)	
	{
		OnReturn();
	}
	/// <summary>
	/// Each panel is kept in m_diamondList, and the grid is asked to reposition after every
	/// addition.
	/// </summary>
	private void AddDiamondInfo(DiamondInfo diamond)
	{
		GameObject prefab = Resources.Load<GameObject>("Prefabs/UI/diamond_Show");
		GameObject item= NGUITools.AddChild(m_grid,prefab);
		diamondpanel panel = item.GetComponent<diamondpanel>();
		m_diamondList.Add(panel);
		panel.SetDiamondInfo(diamond);
		m_grid.GetComponent<UIGrid>().repositionNow = true;
	}
	private void OnReturn()
	{
		// UIManage is tried first. UIPlayManage is used only when no UIManage instance exists. A
		// missing or destroyed instance counts as false in these checks.
		if(UIManage.instance)
		{
			UIManage.instance.ShowDiamondShop(false);
		}
		else if (UIPlayManage.instance)
		{
			UIPlayManage.instance.ShowDiamondShop(false);
		}
	}
}
