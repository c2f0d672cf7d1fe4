using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Whether each achievement chest is opened, one entry per row of the treasure table, by position.
/// Nothing is read when this is built, because that happens before TreasureData.Init; the entries
/// are made when the list is first read afterwards. Only the opened flag is saved, under
/// "Treasure{n}:isGeted"; the id and points come from the table.
/// </summary>
public class TreasureSaveInfo
{
	private List<TreasureSaveData> m_list = new List<TreasureSaveData>();

	public List<TreasureSaveData> m_treasureList
	{
		get
		{
			for (int i = m_list.Count; i < TreasureData.treasureInfo.Count; i++)
			{
				TreasureSaveData data = new TreasureSaveData();
				data.isGeted = PlayerPrefs.GetInt(string.Format("Treasure{0}:isGeted", i), 0) > 0;
				FillFromTable(data, i);
				m_list.Add(data);
			}
			return m_list;
		}
	}

	public TreasureSaveData this[int index]
	{
		get
		{
			return m_treasureList[index];
		}
		set
		{
			// A record may hold only the flag (SetTreasureIsGeted), so id and points are set again.
			FillFromTable(value, index);
			m_treasureList[index] = value;
			PlayerPrefs.SetInt(string.Format("Treasure{0}:isGeted", index), value.isGeted ? 1 : 0);
		}
	}

	private void FillFromTable(TreasureSaveData data, int index)
	{
		TreasureInfo info = TreasureData.treasureInfo[index];
		data.m_id = info.m_id;
		data.point = info.m_Points;
	}
}
