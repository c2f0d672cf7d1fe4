/*
 * Loads the item table from the "item" data file into a static list and answers lookups on it.
 * The Type, Property and cost columns hold names that are converted against the arrays below, and
 * the Drop column holds ';'-separated drop ids. AddItemToSaves puts a granted item where it is kept:
 * coins and diamonds into the player's totals, run items into their save slot, everything else
 * into the pack under its type.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemData
{
	/// <summary>
	/// Position in the array is the ItemType value, so the order must follow the enum.
	/// </summary>
	public static string[] strType = new string[] {
		"Fly", "Shield", "Double", "Magnet", "Crazy", "Coin", "Diamond", "MagnetRange", "DecCoinPer",
		"TreasureBox", "Distance", "GiftPackage", "Cards", "Stuff", "Clothes", "Ornament", "Hat"
	};
	/// <summary>
	/// Position is the PropertyType value; an empty cell gives -1, no property.
	/// </summary>
	private static string[] strProperty = new string[] {
		"ScorePer", "CoinPer", "MagnetTime", "BootTime", "CrazyTime", "FlyTime", "DoubleTime"
	};
	private static string[] strCostType = new string[] { "Coin", "Diamond", "RMB" };
	/// <summary>
	/// Localization keys of the bonus lines, formatted with the property value; indexed by
	/// PropertyType.
	/// </summary>
	public static string[] strPropertyType = new string[] {
		"PROP_SCOREPER", "PROP_COINPER", "PROP_MAGNETTIME", "PROP_BOOTTIME", "PROP_CRAZYTIME",
		"PROP_FLYTIME", "PROP_DOUBLETIME"
	};
	/// <summary>
	/// Localization keys of the property names; indexed by PropertyType.
	/// </summary>
	public static string[] strPropertyTitle = new string[] {
		"PROP_TITLE_SCOREPER", "PROP_TITLE_COINPER", "PROP_TITLE_MAGNETTIME", "PROP_TITLE_BOOTTIME",
		"PROP_TITLE_CRAZYTIME", "PROP_TITLE_FLYTIME", "PROP_TITLE_DOUBLETIME"
	};
	public static List<ItemInfo> itemInfo = new List<ItemInfo>();

	/// <summary>
	/// Appends every row in file order; calling it twice duplicates the rows.
	/// </summary>
	public static void Init()
	{
		CSVHelper csv = new CSVHelper();
		csv.Load("item");
		for (int i = 1; i < csv.Rows(); i++)
		{
			ItemInfo info = new ItemInfo();
			info.m_id = csv.GetIntByRowAndKey(i, "ID");
			info.m_type = (ItemType)StringToEnum.Convert(csv.GetDataByRowAndKey(i, "Type"), strType);
			info.m_name = csv.GetDataByRowAndKey(i, "Name");
			info.m_model = csv.GetDataByRowAndKey(i, "Model");
			info.m_icon = csv.GetDataByRowAndKey(i, "Icon");
			info.m_icon1 = csv.GetDataByRowAndKey(i, "Icon1");
			info.m_level = csv.GetIntByRowAndKey(i, "Level");
			info.m_tip = csv.GetDataByRowAndKey(i, "Tip");
			info.m_propery1 = (PropertyType)StringToEnum.Convert(csv.GetDataByRowAndKey(i, "Property1"), strProperty);
			info.m_propery2 = (PropertyType)StringToEnum.Convert(csv.GetDataByRowAndKey(i, "Property2"), strProperty);
			info.m_propery3 = (PropertyType)StringToEnum.Convert(csv.GetDataByRowAndKey(i, "Property3"), strProperty);
			info.m_properyValue1 = csv.GetFloatByRowAndKey(i, "Value1");
			info.m_properyValue2 = csv.GetFloatByRowAndKey(i, "Value2");
			info.m_properyValue3 = csv.GetFloatByRowAndKey(i, "Value3");
			info.m_isSell = csv.GetBoolByRowAndKey(i, "Sell");
			info.m_buyType = (CostType)StringToEnum.Convert(csv.GetDataByRowAndKey(i, "BuyType"), strCostType);
			info.m_buyCost = csv.GetIntByRowAndKey(i, "BuyCost");
			info.m_lvType = (CostType)StringToEnum.Convert(csv.GetDataByRowAndKey(i, "LvType"), strCostType);
			info.m_lvCost = csv.GetIntByRowAndKey(i, "LvCost");
			info.m_fullCost = csv.GetIntByRowAndKey(i, "FullCost");
			string drop = csv.GetDataByRowAndKey(i, "Drop");
			string[] drops = drop.Length > 0 ? drop.Split(';') : new string[0];
			info.m_dropItem = new int[drops.Length];
			for (int j = 0; j < drops.Length; j++)
			{
				info.m_dropItem[j] = System.Convert.ToInt32(drops[j]);
			}
			itemInfo.Add(info);
		}
	}

	public static ItemInfo GetItemInfoByID(int id)
	{
		for (int i = 0; i < itemInfo.Count; i++)
		{
			if (itemInfo[i].m_id == id)
				return itemInfo[i];
		}
		return null;
	}

	/// <summary>
	/// The type's first row in file order.
	/// </summary>
	public static ItemInfo GetItemInfoByType(ItemType type)
	{
		for (int i = 0; i < itemInfo.Count; i++)
		{
			if (itemInfo[i].m_type == type)
				return itemInfo[i];
		}
		return null;
	}

	/// <summary>
	/// Null when the type has no row for that level, which is how the top level is found.
	/// </summary>
	public static ItemInfo GetItemInfoByTypeAndLv(ItemType type, int lv)
	{
		for (int i = 0; i < itemInfo.Count; i++)
		{
			if (itemInfo[i].m_type == type && itemInfo[i].m_level == lv)
				return itemInfo[i];
		}
		return null;
	}

	public static List<ItemInfo> GetItemListByType(ItemType type)
	{
		List<ItemInfo> list = new List<ItemInfo>();
		for (int i = 0; i < itemInfo.Count; i++)
		{
			if (itemInfo[i].m_type == type)
				list.Add(itemInfo[i]);
		}
		return list;
	}

	/// <summary>
	/// One line per property slot, so tip i belongs to property i+1; a slot with no property gives
	/// an empty line.
	/// </summary>
	public static List<string> GetItemTip(ItemInfo info)
	{
		List<string> tips = new List<string>();
		tips.Add(GetPropertyTip(info.m_propery1, info.m_properyValue1));
		tips.Add(GetPropertyTip(info.m_propery2, info.m_properyValue2));
		tips.Add(GetPropertyTip(info.m_propery3, info.m_properyValue3));
		return tips;
	}

	private static string GetPropertyTip(PropertyType pt, float value)
	{
		if ((int)pt < 0)
			return string.Empty;
		return string.Format(Localization.Get(strPropertyType[(int)pt]), value);
	}

	/// <summary>
	/// A record names its item by id, or by type alone for run items. Unknown ids and null records
	/// are ignored. A gift package gives its drops, rolled once per package.
	/// </summary>
	public static void AddItemToSaves(ItemRecord record)
	{
		if (record == null)
			return;
		ItemType type = record.m_type;
		if (record.m_id >= 0)
		{
			ItemInfo info = GetItemInfoByID(record.m_id);
			if (info == null)
				return;
			type = info.m_type;
			if (type == ItemType.Item_Type_GiftPackage)
			{
				for (int n = 0; n < record.m_num; n++)
				{
					for (int i = 0; i < info.m_dropItem.Length; i++)
					{
						AddItemToSaves(DropData.GetDropItem(info.m_dropItem[i]));
					}
				}
				return;
			}
		}

		if (type == ItemType.Item_Type_Coin)
		{
			PlayerData.coins += record.m_num;
		}
		else if (type == ItemType.Item_Type_Diamond)
		{
			PlayerData.diamond += record.m_num;
		}
		else if ((int)type >= 0 && (int)type < PlayerData.m_itemListInfo.Length)
		{
			PlayerData.AddItemNum(type, record.m_num);
		}
		else if (record.m_id >= 0)
		{
			PackageItem pi = PlayerData.GetPackItem(type, record.m_id);
			PlayerData.SetPackItem(type, record.m_id, (pi == null ? 0 : pi.itemNum) + record.m_num);
		}
	}
}
