/*
 * Tracks achievement progress in sixteen slots, one per achievement type, and derives a display
 * list and a point total from them. UpdateState folds the current run's stats and the actor unlock
 * data into each slot's progress count. UpdateList then sorts the configured achievements into
 * finished, unfinished and extra entries, and stores the recomputed points in PlayerPrefs.
 * SetAchive moves a slot to another achievement id, which the panel does after a reward is
 * claimed. All state is static, so every caller shares the same slot data.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchiveManage
{
    /// <summary>
    /// Slot store indexed by (int)AchiveType from 0 to 15; each entry holds the slot's current
    /// achievement id (m_id) and its progress count (m_curNum).
    /// </summary>
    public static AchiveSaveInfo m_achiveInfo = new AchiveSaveInfo();
    /// <summary>
    /// Created only in Init, so it stays null until Init has run.
    /// </summary>
    public static TreasureSaveInfo m_treasureInfo;
    /// <summary>
    /// Rebuilt from scratch by UpdateList: finished entries come first, then unfinished ones, then
    /// the extra entries.
    /// </summary>
    public static List<AchiveInfo> m_achiveList = new List<AchiveInfo>();

    /// <summary>
    /// Persisted under the PlayerPrefs key "AchivePoints", reading 0 when never set; UpdateList
    /// overwrites it with a freshly summed total rather than adding to it.
    /// </summary>
    public static int m_points
    {
        get { return PlayerPrefs.GetInt("AchivePoints", 0); }
        set { PlayerPrefs.SetInt("AchivePoints", value); }
    }

    /// <summary>
    /// Replaces the treasure record with a new one, then builds the display list, so m_points
    /// matches the slot data right after startup.
    /// </summary>
    public static void Init()
    {
        m_treasureInfo = new TreasureSaveInfo();
        UpdateList();
    }

    /// <summary>
    /// Splits the 16 slots by whether progress has reached the target of the slot's current
    /// achievement. Example: a slot with curNum 12 and target 10 is finished and its points count;
    /// with curNum 7 it is unfinished and adds no points. Entries that GetFinishAchiveInfoByID
    /// returns for the slot id are also appended and counted. When the slot id is 0, every
    /// achievement of that type is appended and counted as well.
    /// </summary>
    public static void UpdateList()
    {
        m_achiveList.Clear();
        List<AchiveInfo> unFinshList = new List<AchiveInfo>();
        List<AchiveInfo> finshList = new List<AchiveInfo>();
        List<AchiveInfo> canRepeatList = new List<AchiveInfo>();

        // The bound 16 must match the number of slots in m_achiveInfo and the AchiveType values
        // used as slot indices.
        for (int i = 0; i < 16; i++)
        {
            int id = m_achiveInfo[i].m_id;
            // An id with no matching data gives null and adds nothing here, though the id == 0
            // branch below may still add entries.
            AchiveInfo info = AchiveData.GetAchiveInfoByID(id);
            if (info != null)
            {
                if (m_achiveInfo[i].m_curNum >= info.m_num)
                {
                    finshList.Add(info);
                }
                else
                {
                    unFinshList.Add(info);
                }
                List<AchiveInfo> inforeList = AchiveData.GetFinishAchiveInfoByID(id);
                if (inforeList != null && inforeList.Count > 0)
                {
                    for (int j = 0; j < inforeList.Count; j++)
                    {
                        canRepeatList.Add(inforeList[j]);
                    }
                }
            }

            // Id 0 is what AchivePanel stores when no next achievement exists; casting the slot
            // index back to a type lists every achievement of it.
            if (id == 0)
            {
                List<AchiveInfo> inforeList = AchiveData.GetAllAchiveByType((AchiveType)i);
                if (inforeList != null && inforeList.Count > 0)
                {
                    for (int j = 0; j < inforeList.Count; j++)
                    {
                        canRepeatList.Add(inforeList[j]);
                    }
                }
            }
        }


        // Points are summed over the finished entries and the extra list only; unfinished entries
        // are listed but score nothing.
        int tempPoint = 0;
        for (int i = 0; i < finshList.Count; i++)
        {
            m_achiveList.Add(finshList[i]);
            tempPoint += finshList[i].m_point;
        }
        for (int i = 0; i < unFinshList.Count; i++)
        {
            m_achiveList.Add(unFinshList[i]);
        }
        for (int i = 0; i < canRepeatList.Count; i++)
        {
            m_achiveList.Add(canRepeatList[i]);
            tempPoint += canRepeatList[i].m_point;
        }
        m_points = tempPoint;
    }

    /// <summary>
    /// Returns false as soon as any slot with known achievement data has progress at or above its
    /// target. Returns true when none does, including when no slot id resolves to data.
    /// </summary>
    public static bool GetAchiveAllGet()
    {
        for (int i = 0; i < 16; i++)
        {
            int id = m_achiveInfo[i].m_id;
            AchiveInfo info = AchiveData.GetAchiveInfoByID(id);
            if (info != null)
            {
                if (m_achiveInfo[i].m_curNum >= info.m_num)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Single types keep the best value and only raise it, while Cumulative types add the run's
    /// total on every call. Calling this twice for the same run therefore adds the same totals
    /// again. Example: distance 512.7 turns a stored Single_Range of 300 into 512 and a
    /// Cumulative_Range of 1000 into 1512.
    /// </summary>
    public static void UpdateState()
    {
        for (int i = 0; i < 16; i++)
        {
            // The entry is read into a local, changed and assigned back to the slot; without that
            // assignment a value-type AchiveSaveData would leave the stored entry unchanged.
            AchiveSaveData info = m_achiveInfo[i];
            int num = m_achiveInfo[i].m_curNum;
            switch ((AchiveType)i)
            {
                case AchiveType.Achive_Type_Single_Coins:
                    // Run-based cases need both a live GameAttribute and a UIPlayManage instance;
                    // outside play they leave progress as it is.
                    if (GameAttribute.gameAttribute != null && num < GameAttribute.gameAttribute.m_coinAdd.AllAdd()
                        && UIPlayManage.instance)
                    {
                        // The total is truncated to int before storing.
                        info.m_curNum = (int)GameAttribute.gameAttribute.m_coinAdd.AllAdd();
                        m_achiveInfo[i] = info;
                    }
                    break;
                case AchiveType.Achive_Type_Cumulative_Coins:
                    if (GameAttribute.gameAttribute != null && UIPlayManage.instance)
                    {
                        info.m_curNum += (int)GameAttribute.gameAttribute.m_coinAdd.AllAdd();
                        m_achiveInfo[i] = info;
                    }
                    break;
                case AchiveType.Achive_Type_Single_Double:
                    if (GameAttribute.gameAttribute != null && num < GameAttribute.gameAttribute.GetItemUse(ItemType.Item_Type_Double)
                        && UIPlayManage.instance)
                    {
                        info.m_curNum = GameAttribute.gameAttribute.GetItemUse(ItemType.Item_Type_Double);
                        m_achiveInfo[i] = info;
                    }
                    break;
                case AchiveType.Achive_Type_Single_Boot:
                    if (GameAttribute.gameAttribute != null && num < GameAttribute.gameAttribute.GetItemUse(ItemType.Item_Type_Shield)
                        && UIPlayManage.instance)
                    {
                        info.m_curNum = GameAttribute.gameAttribute.GetItemUse(ItemType.Item_Type_Shield);
                        m_achiveInfo[i] = info;
                    }
                    break;
                case AchiveType.Achive_Type_Single_Fly:
                    if (GameAttribute.gameAttribute != null && num < GameAttribute.gameAttribute.GetItemUse(ItemType.Item_Type_Fly)
                        && UIPlayManage.instance)
                    {
                        info.m_curNum = GameAttribute.gameAttribute.GetItemUse(ItemType.Item_Type_Fly);
                        m_achiveInfo[i] = info;
                    }
                    break;
                case AchiveType.Achive_Type_Single_Magnet:
                    if (GameAttribute.gameAttribute != null && num < GameAttribute.gameAttribute.GetItemUse(ItemType.Item_Type_Magnet)
                        && UIPlayManage.instance)
                    {
                        info.m_curNum = GameAttribute.gameAttribute.GetItemUse(ItemType.Item_Type_Magnet);
                        m_achiveInfo[i] = info;
                    }
                    break;
                case AchiveType.Achive_Type_Cumulatvie_Double:
                    if (GameAttribute.gameAttribute != null && UIPlayManage.instance)
                    {
                        info.m_curNum += GameAttribute.gameAttribute.GetItemUse(ItemType.Item_Type_Double);
                        m_achiveInfo[i] = info;
                    }
                    break;
                case AchiveType.Achive_Type_Cumulative_Boot:
                    if (GameAttribute.gameAttribute != null && UIPlayManage.instance)
                    {
                        info.m_curNum += GameAttribute.gameAttribute.GetItemUse(ItemType.Item_Type_Shield);
                        m_achiveInfo[i] = info;
                    }
                    break;
                case AchiveType.Achive_Type_Cumulative_Fly:
                    if (GameAttribute.gameAttribute != null && UIPlayManage.instance)
                    {
                        info.m_curNum += GameAttribute.gameAttribute.GetItemUse(ItemType.Item_Type_Fly);
                        m_achiveInfo[i] = info;
                    }
                    break;
                case AchiveType.Achive_Type_Cumulative_Magnet:
                    if (GameAttribute.gameAttribute != null && UIPlayManage.instance)
                    {
                        info.m_curNum += GameAttribute.gameAttribute.GetItemUse(ItemType.Item_Type_Magnet);
                        m_achiveInfo[i] = info;
                    }
                    break;
                case AchiveType.Achive_Type_Single_Range:
                    if (GameAttribute.gameAttribute != null && num < GameAttribute.gameAttribute.distance && UIPlayManage.instance)
                    {
                        info.m_curNum = (int)GameAttribute.gameAttribute.distance;
                        m_achiveInfo[i] = info;
                    }
                    break;
                case AchiveType.Achive_Type_Cumulative_Range:
                    if (GameAttribute.gameAttribute != null && UIPlayManage.instance)
                    {
                        info.m_curNum += (int)GameAttribute.gameAttribute.distance;
                        m_achiveInfo[i] = info;
                    }
                    break;
                // Role cases need no run and are recomputed on every call, here as the count of
                // unlocked actors among the first four actor entries.
                case AchiveType.Achive_Type_Single_Role:
                    {
                        int unlockcount = 0;
                        for (int j = 0; j < 4; j++)
                        {
                            if (PlayerData.m_actorListInfo[j].isUnlock)
                            {
                                unlockcount++;
                            }
                        }
                        info.m_curNum = unlockcount;
                        m_achiveInfo[i] = info;
                    }
                    break;
                // Sums the levels of unlocked actors only; for example, unlocked actors at levels
                // 3 and 5 give 8.
                case AchiveType.Achive_Type_Single_RoleLv:
                    {
                        int unlocklv = 0;
                        for (int j = 0; j < 4; j++)
                        {
                            if (PlayerData.m_actorListInfo[j].isUnlock)
                            {
                                unlocklv += PlayerData.m_actorListInfo[j].level;
                            }
                        }
                        info.m_curNum = unlocklv;
                        m_achiveInfo[i] = info;
                    }
                    break;
                case AchiveType.Achive_Type_Single_Score:
                    if (GameAttribute.gameAttribute != null && num < GameAttribute.gameAttribute.m_scoreAdd.AllAdd() && UIPlayManage.instance)
                    {
                        info.m_curNum = (int)GameAttribute.gameAttribute.m_scoreAdd.AllAdd();
                        m_achiveInfo[i] = info;
                    }
                    break;
                case AchiveType.Achive_Type_Cumulative_Score:
                    if (GameAttribute.gameAttribute != null && UIPlayManage.instance)
                    {
                        info.m_curNum += (int)GameAttribute.gameAttribute.m_scoreAdd.AllAdd();
                        m_achiveInfo[i] = info;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Out-of-range types are ignored. A num of 0 keeps the stored progress, so moving a slot to
    /// the next tier carries the count over, and this method cannot reset progress to zero.
    /// </summary>
    public static void SetAchive(AchiveType type, int id, int num = 0)
    {
        if ((int)type >= 16 ||
            (int)type < 0)
        {
            return;
        }
        AchiveSaveData info = m_achiveInfo[(int)type];
        info.m_id = id;
        if (num != 0)
        {
            info.m_curNum = num;
        }
        m_achiveInfo[(int)type] = info;
    }

    /// <summary>
    /// Stores a new record that carries only the flag, so any other field of the previous entry at
    /// that id falls back to defaults.
    /// </summary>
    public static void SetTreasureIsGeted(int id, bool isgeted)
    {
        TreasureSaveData info = new TreasureSaveData();
        info.isGeted = isgeted;
        m_treasureInfo[id] = info;
    }
}
