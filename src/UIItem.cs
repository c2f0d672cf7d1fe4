/*
 * On Awake, fills a grid with one Item_Show panel for each sold item whose type comes before
 * Item_Type_Cards.
 */
using UnityEngine;

public class UIItem : MonoBehaviour {
	
	public GameObject m_scroll;
	public GameObject m_grid;

	// Use this for initialization
	void Awake () {
		InitItem();
	}
	
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	
	public void InitItem()
	{
		int nindex = 0;
		for(int i = 0; i < ItemData.itemInfo.Count; i++)
		{
			if(ItemData.itemInfo[i].m_isSell && ItemData.itemInfo[i].m_type < ItemType.Item_Type_Cards)
			{
				// 新建显示道具
				GameObject nItemObj = null;
				// Grid children are reused by position, and new ones are added only when the grid
				// has fewer; children past the last match are left untouched.
				if(m_grid.transform.childCount <= nindex)
				
					nItemObj = NGUITools.AddChild(m_grid,Resources.Load<GameObject>("Prefabs/UI/Item_Show"));
				else
					nItemObj = m_grid.transform.GetChild(nindex).gameObject;

				nindex++;
				
				ItemPanel nItemPanel = nItemObj.GetComponent<ItemPanel>();
				
				ItemType nItemType = ItemData.itemInfo[i].m_type;
				int nId = ItemData.itemInfo[i].m_id;
				
				// Only gift packages pass their item id; every other type passes -1.
				nItemPanel.SetItemInfo(nItemType, nItemType == ItemType.Item_Type_GiftPackage ? nId : -1);
			}
		}
	}
}
