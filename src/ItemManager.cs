/*
 * Keeps item save data in PlayerPrefs behind indexers that load lazily. ItemSaveInfo caches seven
 * per-type records in an array. Reading an empty slot loads it from "Item{n}:" keys, using
 * defaults when a key is missing, and assigning a slot writes all three keys. PackageSaveInfo
 * works the same way per ItemType for backpack lists. It stores a count key plus one ID key and
 * one number key per entry. ItemInfo is a plain catalogue record of an item's stats, prices and
 * drops.
 */
using UnityEngine;
using System.Collections.Generic;

// 存档数据

public class ItemSaveData
{
    // 道具类型
    public ItemType itemType = ItemType.Item_Type_None;
    // 等级
    public int level = 1;
    // 道具数量
    public int num = 0;
}

/// <summary>
/// Slots are indexed by the int value of ItemType.
/// </summary>
public class ItemSaveInfo
{
    // 道具表
    public ItemSaveData[] m_itemList = new ItemSaveData[7];
    public int Length
    {
        get
        {
            // Counts every slot in the array, including ones not loaded yet.
            return m_itemList.Length;
        }
    }
    public ItemSaveData this[int index]
    {
        get
        {
            // 数据已存在
            if (index >= 0 && index < m_itemList.Length && m_itemList[index] != null)
            {
                return m_itemList[index];
            }

            // 数据不存在，载入数据
            ItemSaveData data = new ItemSaveData();
            string key = string.Format("Item{0}:Type", index);
            int type = PlayerPrefs.GetInt(key, index);
            key = string.Format("Item{0}:Level", index);
            // Missing keys give level 1 and count 0, the same as ItemSaveData's field defaults.
            int level = PlayerPrefs.GetInt(key, 1);
            key = string.Format("Item{0}:Num", index);
            int num = PlayerPrefs.GetInt(key, 0);
            // The type is cast from the index, so slot 2 always holds (ItemType)2.
            data.itemType = (ItemType)index;
            data.level = level;
            data.num = num;

            // Later reads return this same cached object. Changes made to it reach PlayerPrefs
            // only when the slot is assigned again.
            m_itemList[index] = data;
            return m_itemList[index];
        }

        set
        {
            // The value must not be null, because its fields are read to write the keys.
            m_itemList[index] = value;

            string key = string.Format("Item{0}:Type", index);
            PlayerPrefs.SetInt(key, (int)m_itemList[index].itemType);
            key = string.Format("Item{0}:Level", index);
            PlayerPrefs.SetInt(key, m_itemList[index].level);
            key = string.Format("Item{0}:Num", index);
            PlayerPrefs.SetInt(key, m_itemList[index].num);
        }
    }
}

// 背包道具

public class PackageItem
{
    public int itemID = 0;
    public int itemNum = 0;
}

// 背包道具存档数据
public class PackageSaveData
{
    public List<PackageItem> packItem = new List<PackageItem>();
}

// 背包道具存档
public class PackageSaveInfo
{
    /// <summary>
    /// Caches each type's list after its first read or assignment. Length counts only those cached
    /// types.
    /// </summary>
    public Dictionary<ItemType, PackageSaveData> m_itemDict = new Dictionary<ItemType, PackageSaveData>();
    public int Length
    {
        get
        {
            return m_itemDict.Count;
        }
    }
    public PackageSaveData this[ItemType type]
    {
        get
        {
            // 数据已存在
            if (m_itemDict.ContainsKey(type))
            {
                return m_itemDict[type];
            }

            int key = (int)type;
            PackageSaveData data = new PackageSaveData();
            // 数据不存在，载入数据
            string packagekey = string.Format("PackageKey{0}:Type", key);
            int type_index = PlayerPrefs.GetInt(packagekey, key);
            packagekey = string.Format("PackageKey{0}:ItemCount", key);
            // Without a saved count, GetInt returns 0, so an unsaved type loads as an empty list
            // and is cached.
            int count = PlayerPrefs.GetInt(packagekey);
            for (int i=0; i<count; i++)
            {
                PackageItem item = new PackageItem();
                // Entry keys use a comma form, e.g. type 2, entry 0 becomes
                // "PackageKey2,Item0:ItemID".
                packagekey = "PackageKey" + key + ",Item" + i + ":ItemID";
                item.itemID = PlayerPrefs.GetInt(packagekey);
                packagekey = "PackageKey" + key + ",Item" + i + ":ItemNum";
                item.itemNum = PlayerPrefs.GetInt(packagekey);

                data.packItem.Add(item);
            }
            m_itemDict.Add(type, data);

            return m_itemDict[type];
        }

        set
        {
            int key = (int)type;
            m_itemDict[type] = value;

            string packagekey = string.Format("PackageKey{0}:Type", key);
            PlayerPrefs.SetInt(packagekey, key);
            packagekey = string.Format("PackageKey{0}:ItemCount", key);
            // Only the current count is written. Entry keys left over from a longer earlier list
            // stay stored, but they are never read, because loading stops at the count.
            PlayerPrefs.SetInt(packagekey, m_itemDict[type].packItem.Count);
            for (int i=0; i < m_itemDict[type].packItem.Count; i ++)
            {
                PackageItem item = m_itemDict[type].packItem[i];
                packagekey = "PackageKey" + key + ",Item" + i + ":ItemID";
                PlayerPrefs.SetInt(packagekey, item.itemID);
                packagekey = "PackageKey" + key + ",Item" + i + ":ItemNum";
                PlayerPrefs.SetInt(packagekey, item.itemNum);
            }
        }
    }
}

/// <summary>
/// A data-only record with no behaviour. m_dropItem stays null unless whoever builds the record
/// assigns it.
/// </summary>
public class ItemInfo
{
    public int m_id;                    // 道具id
    public ItemType m_type;             // 道具类型
    public string m_name;               // 道具名称
    public string m_model;              // 道具模型
    public string m_icon;               // 道具图标10x9
    public string m_icon1;              // 道具图标11x10
    public int m_level;                 // 道具等级
    public int m_gold;                  // 金币
    public string m_tip;                // 道具描述
    public PropertyType m_propery1;     // 道具属性1
    public PropertyType m_propery2;     // 道具属性2
    public PropertyType m_propery3;     // 道具属性3
    public float m_properyValue1;       // 道具属性1值（百分比）
    public float m_properyValue2;       // 道具属性2值（百分比）
    public float m_properyValue3;       // 道具属性3值（百分比）
    public bool m_isSell;               // 能否出售
    public bool m_isLvUp;               // 能否升级
    public CostType m_buyType;          // 购买类型
    public int m_buyCost;               // 购买价格
    public int m_sellNum;               // 卖出价格
    public CostType m_lvType;           // 升级类型
    public int m_lvCost;                // 升级价格
    public int m_fullCost;              // 满级价格
    public int m_getMoney;              // 奖励金币数量
    public int[] m_dropItem;            // 掉落列表
}
