/*
 * Keeps a static table of achievement definitions loaded from the "achieve" data file, plus a
 * per-slot record of each achievement's saved progress. AchiveData.Init must run before the
 * AchiveSaveInfo getter is used. When a slot is missing from preferences, its default ID comes
 * from the table entry whose type equals the slot index. Slots are written to and read from
 * PlayerPrefs under keys built as "achive" + index + ":Type", ":ID" or ":CurNum".
 */
using UnityEngine;

/// <summary>
/// 成就玩家储存数据
/// </summary>
public class AchiveSaveData
{
	public int m_id;
	public AchiveType m_type;
	public int m_curNum;
}
/// <summary>
/// 成就储存数据
/// </summary>
public class AchiveSaveInfo
{
	/// <summary>
	/// Sixteen slots, one per entry in AchiveData.strType. A slot stays null until it is first read
	/// or written, so the getter also acts as lazy loading.
	/// </summary>
	AchiveSaveData[] m_achiveList = new AchiveSaveData[16];


	public int Length{
		get{
			return m_achiveList.Length;		
		}
	}

	public AchiveSaveData this[int index] {
		// Writing saves all three fields at once. For example, index 3 writes the keys
		// achive3:Type, achive3:ID and achive3:CurNum. The value must not be null, because its
		// fields are read right away.
		set {
			m_achiveList [index] = value;

			string str_key = string.Format ("{0}{1}{2}","achive",index,":Type");
			PlayerPrefs.SetInt (str_key, (int)m_achiveList [index].m_type);

			str_key = string.Format ("{0}{1}{2}","achive",index,":ID");
			PlayerPrefs.SetInt (str_key, m_achiveList[index].m_id);

			str_key = string.Format ("{0}{1}{2}","achive",index,":CurNum");
			PlayerPrefs.SetInt (str_key, m_achiveList[index].m_curNum);
		}
		get {
			if (index >= 0 && index < m_achiveList.Length) {
				if (m_achiveList [index] != null) {
					return m_achiveList [index];
				}
			}
			// The slot is not cached yet, so the record is built from preferences. The fallbacks
			// are the slot index for the type, the first table ID of that type (0 if there is
			// none) and 0 for progress.
			AchiveSaveData asd = new AchiveSaveData ();
			AchiveInfo ai = AchiveData.GetAchiveInfoByType ((AchiveType)index);
			int id = 0;
			if (ai != null) {
				id = ai.m_id;
			}
			string str_key = string.Format ("{0}{1}{2}","achive",index,":Type");
			int type = PlayerPrefs.GetInt (str_key, index);
			str_key = string.Format ("{0}{1}{2}","achive",index,":ID");
			int m_id = PlayerPrefs.GetInt (str_key, id);
			str_key = string.Format ("{0}{1}{2}","achive",index,":CurNum");
			int cur = PlayerPrefs.GetInt (str_key, 0);

			asd.m_id = m_id;
			asd.m_type = (AchiveType)type;
			asd.m_curNum = cur;

			m_achiveList [index] = asd;

			return m_achiveList [index];
		}	
	}
}

/// <summary>
/// 成就数据
/// </summary>
public class AchiveInfo
{
	public int m_id;//id
	public AchiveType m_type;//类型
	public string m_tip; //提示
	public string m_name;	//名称
	public int m_num;//最大值
	public int m_point;//得到的成就点数
	public int m_rewardID;//奖励物品ID
	public int m_rewardNum;//奖励物品数量
}
/// <summary>
/// 成就数据表
/// </summary>
public class AchiveData
{
	/// <summary>
	/// The CSV Type column is converted against this array before the cast to AchiveType. Its
	/// sixteen entries line up with the sixteen save slots.
	/// </summary>
	public static string[] strType = new string[] {		
		"range",
		"range2",
		"magnet",
		"magnet2",
		"boot",
		"boot2",
		"fly",
		"fly2",
		"double",
		"double2",
		"coin",
		"coin2",
		"score",
		"score2",
		"Role",
		"RoleLev"
	};
	
	public static System.Collections.Generic.List<AchiveInfo> achiveList = new System.Collections.Generic.List<AchiveInfo>();
	
	public static void Init()
	{
		CSVHelper load = new CSVHelper();
		load.Load ("achieve");
		
		// Row 0 is skipped. Rows are appended in file order without clearing the list, and the
		// lookups below rely on that order.
		for(int i=1; i<load.Rows(); i++)
		{
			AchiveInfo ai = new AchiveInfo();
			
			ai.m_id =  load.GetIntByRowAndKey(i,"ID");
			ai.m_type = (AchiveType)StringToEnum.Convert (load.GetDataByRowAndKey(i,"Type"),strType);
			ai.m_tip = load.GetDataByRowAndKey(i,"Tip");
			ai.m_num  = load.GetIntByRowAndKey(i,"Num");
			ai.m_point = load.GetIntByRowAndKey(i,"AchieveNum");
			ai.m_name = load.GetDataByRowAndKey(i,"Name");

			// The reward cell holds "itemID;count". For example, "1001;5" gives item 1001 with
			// count 5; a cell with fewer than two parts gives 0 and 0.
			string[] reward_num = load.GetDataByRowAndKey(i,"reward").Split(';');
			if(reward_num.Length >= 2) {
				ai.m_rewardID = System.Convert.ToInt32 (reward_num[0]);
				ai.m_rewardNum = System.Convert.ToInt32 (reward_num[1]);
			}
			else{
				ai.m_rewardID = 0;
				ai.m_rewardNum = 0;
			}
			achiveList.Add(ai);
		}
	}
	/// <summary>
	/// 根据类型查找成就数据
	/// </summary>
	public static AchiveInfo GetAchiveInfoByType(AchiveType at)
	{
		// Linear scan that returns the first row of that type in file order, or null.
		for (int i=0; i<achiveList.Count; i++) {
			if(achiveList[i].m_type == at)
			{
				return achiveList[i];
			}
		}
		return null;
	}
	/// <summary>
	/// 根据成就id查找成就数据
	/// </summary>
	public static AchiveInfo GetAchiveInfoByID(int id)
	{
		for (int i=0; i<achiveList.Count; i++) {
			if(achiveList[i].m_id == id)
			{
				return achiveList[i];
			}
		}
		return null;
	}
	/// <summary>
	///根据成就id查找已完成的成就数据
	/// </summary>
	public static System.Collections.Generic.List<AchiveInfo> GetFinishAchiveInfoByID(int id)
	{
		// Collects the same-type entries that come before the given id in table order. It stops as
		// soon as it reaches the id's own row.
		AchiveType type = GetAchiveInfoByID(id).m_type ;
		System.Collections.Generic.List<AchiveInfo> achive_list = new System.Collections.Generic.List<AchiveInfo>();
		for (int i=0; i<achiveList.Count; i++) {
			if(id == achiveList[i].m_id)
			{
				return achive_list;
			}

			if(type == achiveList[i].m_type && id != achiveList[i].m_id)
			{
				achive_list.Add(achiveList[i]);
			}
		}
		return achive_list;
	}
	/// <summary>
	/// 根据类型获取所有成就数据
	/// </summary>
	public static System.Collections.Generic.List<AchiveInfo> GetAllAchiveByType(AchiveType at)
	{
		System.Collections.Generic.List<AchiveInfo> achive_infoList = new System.Collections.Generic.List<AchiveInfo>();
		for (int i=0; i<achiveList.Count; i++) {
			if(at == achiveList[i].m_type)	{
				achive_infoList.Add(achiveList[i]);
			}
		}
		return achive_infoList;
	}
	/// <summary>
	/// 根据成就id获取同类型的下一个成就数据
	/// </summary>
	public static AchiveInfo GetNextAchiveInfoByID(int id)
	{
		// Returns the row right after the id only if that row has the same type. This means tiers
		// of one type must sit in consecutive rows; the last row or a change of type gives null.
		for (int i=0; i<achiveList.Count; i++) {
			if(id == achiveList[i].m_id)
			{
				if(i+1 < achiveList.Count)
				{
					if(achiveList[i+1].m_type == achiveList[i].m_type)
					{
						return achiveList[i+1];
					}
					else{
						return null;
					}					
				}
				else{
					return null;
				}
			}
		}
		return null;
	}
}
