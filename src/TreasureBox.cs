/*
 * Shows achievement treasure chests as 3D models in a row, with a camera that slides between them.
 * Start creates a chest object for each AchiveManage entry. Horizontal drags change m_curSelect
 * and start the TurnCamera coroutine. UpdateInfo shows the point total and up to five rewards for
 * the selected chest. Tapping the box area opens the selected chest when points allow, grants its
 * rewards and marks it as taken.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TreasureBox : MonoBehaviour 
{
	public GameObject m_treasureCam = null;
	public GameObject m_treasure = null;
	public List<GameObject> m_treasureList = new List<GameObject>();
	public List<GameObject> m_itemList = new List<GameObject>();
	public GameObject m_txtPoint = null;
	public GameObject m_btnBack = null;
	public GameObject m_boxClick = null;
	private float[] m_camXpos = null;
	private int m_curSelect = 0;
	private Vector3 m_mousePos;
	private bool activeInput = false;
	private bool isTurnRight = false;
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(m_btnBack).onClick = OnBack;
		UIEventListener.Get(m_boxClick).onClick = OnClickBox;
		// Camera x target for each chest index, matching the 2.5-unit spacing, e.g. index 3 gives
		// 7.5, matching a chest at 3*2.5.
		m_camXpos = new float[]{0.0f,2.5f,5.0f,7.5f,10.0f,12.5f,15.0f,17.5f,20.0f,22.5f};		
		InitTreasureBox();
		UpdateInfo();
	}
	// Update is called once per frame
	void Update () 
	{
		TouchInput();
	}
	/// <summary>
	/// Creates objects only for indices past the current length of m_treasureList, so a repeat call
	/// adds just the new entries. Chests already taken get the open model plus the effect; the rest
	/// get the closed model. Chest i sits at x = i*2.5 and y = -500, which lines up with the camera
	/// targets.
	/// </summary>
	public void InitTreasureBox()
	{		
		GameObject treasureBox = Resources.Load<GameObject>("Prefabs/model_prop_bx_01");
		GameObject treasureBox_open = Resources.Load<GameObject>("Prefabs/model_prop_bx_01dk");
		for(int i = 0 ; i < AchiveManage.m_treasureInfo.m_treasureList.Count ; i++)
		{
			if(i >= m_treasureList.Count)
			{
				GameObject box = null;
				if(AchiveManage.m_treasureInfo[i].isGeted)
				{
					box = Instantiate(treasureBox_open , 
						new Vector3(i*2.5f , -500 , 0) , Quaternion.Euler(13.5f,-144f,11f)) as GameObject;
					box.transform.parent = m_treasure.transform;
					//for effect
					GameObject eff = Resources.Load<GameObject>("Effect/Prefebs/baoxiang");
					GameObject effect = Instantiate(eff , Vector3.zero , Quaternion.identity) as GameObject;
					effect.transform.parent = box.transform;
					effect.transform.localPosition = new Vector3(0.056f,0.52f,0.05f);
				}
				else
				{
					box = Instantiate(treasureBox , 
						new Vector3(i*2.5f , -500 , 0) , Quaternion.Euler(13.5f,-144f,11f)) as GameObject;
					box.transform.parent = m_treasure.transform;	
				}
				m_treasureList.Add(box);
			}
		}
	}
	/// <summary>
	/// Moves the selection toward lower indices and lower camera x, stopping at 0.
	/// </summary>
	private void OnTrunRight()
	{
		if(m_curSelect <= 0)
		{
			return ;
		}
		isTurnRight = true;
		m_curSelect--;
		Debug.Log(string.Format("Treasure Select {0}",m_curSelect));
		StartCoroutine(TurnCamera());
	}
	/// <summary>
	/// Moves the selection toward higher indices, stopping at the last chest.
	/// </summary>
	private void OnTrunLeft()
	{
		if(m_curSelect >= AchiveManage.m_treasureInfo.m_treasureList.Count-1)
		{
			return ;
		}
		isTurnRight = false;
		m_curSelect++;
		Debug.Log(string.Format("Treasure Select {0}",m_curSelect));
		StartCoroutine(TurnCamera());
	}
	
	/// <summary>
	/// Shows points as held/required, for example 40/100. It walks exactly five reward slots, so
	/// m_itemList and the itemid and itemnum arrays need at least five entries. Each slot is hidden
	/// and comes back only when its item id resolves.
	/// </summary>
	private void UpdateInfo()
	{
		int id = AchiveManage.m_treasureInfo[m_curSelect].m_id;
		TreasureInfo info = TreasureData.GetTreasureByID(id);
		if(info != null)
		{
			m_txtPoint.GetComponent<UILabel>().text = string.Format("{0}/{1}",AchiveManage.m_points,info.m_Points);
			for(int i = 0 ; i < 5 ; i++)
			{
				GameObject box = m_itemList[i].transform.gameObject;
				ItemInfo itemInfo = ItemData.GetItemInfoByID(info.itemid[i]);
				box.SetActive(false);
				if(box != null && itemInfo != null)
				{
					box.SetActive(true);
					box.GetComponent<ItemIcon>().SetItem(itemInfo.m_icon, info.itemnum[i]);
				}
			}
		}
	}
	
	/// <summary>
	/// Moves 0.05 units per frame in the direction set by isTurnRight until the camera is within
	/// 0.1 of the target. It then snaps to the exact x at a fixed y and z and refreshes the info,
	/// so the labels change only on arrival. From 0 to 2.5, that takes about 48 frames.
	/// </summary>
	private IEnumerator TurnCamera()
	{
		Vector3 camOff = new Vector3(0.05f,0,0);
		while(Mathf.Abs(m_treasureCam.transform.localPosition.x - m_camXpos[m_curSelect]) > 0.1f)
		{
			if(isTurnRight)
			{
				m_treasureCam.transform.Translate(-camOff);
			}
			else
			{
				m_treasureCam.transform.Translate(camOff);
			}
			if(Mathf.Abs(m_treasureCam.transform.localPosition.x - m_camXpos[m_curSelect]) <= 0.1f)
			{
				m_treasureCam.transform.position = new Vector3(m_camXpos[m_curSelect] , -500.35f , -3.8f);
				UpdateInfo();
			}
			yield return 0;
		}
	}
	/// <summary>
	/// A press records the start point. While the button is held in the upper two-thirds of the
	/// screen, a move of more than 30 pixels in x since the last frame turns once. activeInput then
	/// stays false until the next press, so one drag moves one chest. In the lower third, the early
	/// return also skips updating m_mousePos.
	/// </summary>
	private void TouchInput()
	{
		if(Input.GetMouseButtonDown(0))
		{
			m_mousePos = Input.mousePosition;
			activeInput = true;
		}
		if(Input.GetMouseButton(0))
		{
			if(Input.mousePosition.y <= Screen.height/3f)
			{
				return ;
			}
			if(activeInput)
			{
				if(Input.mousePosition.x - m_mousePos.x < -30.0f)
				{
					OnTrunLeft();
					activeInput = false;
				}
				else if(Input.mousePosition.x - m_mousePos.x > 30.0f)
				{
					OnTrunRight();
					activeInput = false;
				}
			}
		}
		m_mousePos = Input.mousePosition;
	}
	private void OnBack(GameObject obj)
	{
		if(m_btnBack == obj)
		{
			UIManage.instance.ShowAchive();
		}
	}
	/// <summary>
	/// Opens the chest only if its data exists, the points reach the requirement and it is not
	/// already taken. The points are only compared in this method. Of the five reward slots, coins
	/// and diamonds go to their totals and other types add to item counts.
	/// </summary>
	private void OnClickBox(GameObject obj)
	{
		if(m_boxClick == obj)
		{
			int id = AchiveManage.m_treasureInfo[m_curSelect].m_id;
			TreasureInfo info = TreasureData.GetTreasureByID(id);
			if(info != null && AchiveManage.m_points >= info.m_Points 
			   && !AchiveManage.m_treasureInfo[m_curSelect].isGeted)
			{
				m_treasureList[m_curSelect].GetComponent<BoxAniManage>().Open();
				//for effect
				GameObject eff = Resources.Load<GameObject>("Effect/Prefebs/baoxiang");
				GameObject effect = Instantiate(eff , Vector3.zero , Quaternion.identity) as GameObject;
				effect.transform.parent = m_treasureList[m_curSelect].transform;
				effect.transform.localPosition = new Vector3(0.056f,0.52f,0.05f);
				AchiveManage.SetTreasureIsGeted(m_curSelect,true);
				
				for(int i = 0; i < 5 ; i++)
				{
					ItemInfo itemInfo = ItemData.GetItemInfoByID(info.itemid[i]);
					if(itemInfo != null)
					{
						if(itemInfo.m_type == ItemType.Item_Type_Coin)
						{
							PlayerData.coins += info.itemnum[i];
						}
						else if(itemInfo.m_type == ItemType.Item_Type_Diamond)
						{
							PlayerData.diamond += info.itemnum[i];
						}
						else
						{
							int num = PlayerData.m_itemListInfo[(int)itemInfo.m_type].num;
							PlayerData.SetItemNum(itemInfo.m_type,num + info.itemnum[i]);
						}
					}
				}
				UIJumpText.instance.ShowJumpText(info.m_desc,Color.red,2.00f,35);
			}
		}
	}
}
