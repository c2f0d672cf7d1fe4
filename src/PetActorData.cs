/*
 * Holds the save-slot and table-row types for pets and playable actors, plus the helpers that read
 * and write them. PetSaveInfo and ActorSaveInfo are indexers over fixed arrays. Each slot loads
 * from PlayerPrefs on its first read, and every assignment writes all stored fields back, so a
 * caller must assign a changed object back to persist it. PetData loads the pet table once from
 * the CSV named "pet" into a static list, and its lookups scan that list by type and level.
 * EncDecData stores integers as Base64 text passed through a repeating XOR; ActorSaveInfo goes
 * through it, while PetSaveInfo uses plain PlayerPrefs ints.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// One pet's persisted state; PetSaveInfo sets petType from the slot index rather than reading it
/// from storage.
/// </summary>
public class PetSaveData
{
    public PetType petType;
    public int level;
    public bool isUnlock;
}
public class PetSaveInfo
{    
    /// <summary>
    /// Nine slots, one per pet index, filled on first read; a null entry means the slot has not
    /// been read or assigned yet.
    /// </summary>
    private PetSaveData[] m_petList = new PetSaveData[9];
    public int Length
    {
        get { return m_petList.Length; }
    }
    /// <summary>
    /// The getter returns the cached slot, or builds one from the keys pet{index}:Level (default 1)
    /// and pet{index}:isUnlock (default 0), caches it and returns it. The :Type key is written by
    /// the setter but not read here. The setter caches the object and writes all three keys, so
    /// edits to a returned object reach PlayerPrefs only when it is assigned back. Valid indexes
    /// are 0 to 8.
    /// </summary>
    public PetSaveData this[int index]
    {
        get
        {
            if (index >= 0 && index < m_petList.Length && m_petList[index] != null)
                return m_petList[index];
            PetSaveData data = new PetSaveData();
            string str = string.Format("pet{0}:Type", index);
            str = string.Format("pet{0}:Level", index);
            int intlevel = PlayerPrefs.GetInt(str, 1);
            str = string.Format("pet{0}:isUnlock", index);
            int intIsUnlock = PlayerPrefs.GetInt(str, 0);
            // Any stored value above zero reads as unlocked; the setter only ever writes 1 or 0.
            bool boolIsUnlock = intIsUnlock > 0 ? true : false;
            data.petType = (PetType)index;
            data.level = intlevel;
            data.isUnlock = boolIsUnlock;
            m_petList[index] = data;
            return m_petList[index];
        }
        set
        {
            m_petList[index] = value;
            string str = string.Format("pet{0}:Type", index);
            PlayerPrefs.SetInt(str, (int)m_petList[index].petType);
            str = string.Format("pet{0}:Level", index);
            PlayerPrefs.SetInt(str, m_petList[index].level);
            str = string.Format("pet{0}:isUnlock", index);
            bool boolIsUnlock = m_petList[index].isUnlock;
            PlayerPrefs.SetInt(str, boolIsUnlock ? 1 : 0);
        }
    }
}
/// <summary>
/// One row of the pet table, with one row per pet type and level; only PetData.Init fills it.
/// </summary>
public class PetInfo//宠物属性类
{
    public int m_id;
    public PetType m_type;//宠物类型
    public string m_name;//宠物类名称
    public string m_icon;
    public string m_model;//宠物模型
    public int m_level;//宠物等级
    public string m_tip;
    public float m_speed;//出速度增幅
    public int m_range;//吸金币范围增幅
    public float m_coinAdd;//金币增幅
    public float m_scoreAdd;//分数增幅
    public int m_score;//获取积分
    public float m_timeAdd; //成长时间延长
    public float m_magTimeAdd;// 磁铁时间延长
    public float m_bootTimeAdd;//鞋子时间延长
    public float m_stealthTimeAdd;
    public float m_crazyTimeAdd;
    public float m_flyRange;//飞的距离
    public int m_skill1; //技能1
    public int m_skill2;//技能2
    public int m_buyCoin;//购买价格，金币
    public int m_buyDiamond;//购买价格 钻石
    public bool m_isSell;//是否出售
    public CostType m_buyType;//出售类型
    public int m_buyCost;     //购买消耗    
    public CostType m_lvType;
    public int m_lvCost;       //升级消耗
    public int m_fullCost;     //满级消耗
};
public class StringToEnum
{

    /// <summary>
    /// Returns the position of the first entry exactly equal to strTar, or -1 when the array is
    /// empty or nothing matches; for example "petc" against PetData.strType gives 2. Callers cast
    /// the result straight to an enum, so an unmatched string becomes the enum value -1. The
    /// comparison is case-sensitive.
    /// </summary>
    public static int Convert(string strTar, string[] strCon)
    {
        if (strCon.Length <= 0)
        {
            return -1;
        }
        else
        {
            int index = 0;
            for (int i = 0; i < strCon.Length; i++)
            {
                if (strTar == strCon[i])
                {
                    return index;
                }
                else
                {
                    index++;
                }
            }
            return -1;
        }
    }
}
public class PetData
{
    /// <summary>
    /// Position matters: through StringToEnum a name's index becomes its PetType value, so "peta"
    /// maps to 0 and "peti" to 8.
    /// </summary>
    public static string[] strType = new string[] { "peta", "petb", "petc", "petd", "pete", "petf", "petg", "peth", "peti" };
    /// <summary>
    /// Likewise "Coin" maps to CostType value 0 and "Diamond" to 1.
    /// </summary>
    public static string[] strCostType = new string[] { "Coin", "Diamond" };
    /// <summary>
    /// Filled by Init and scanned linearly by GetPetInfoByTypeAndLv; Init appends without clearing,
    /// so calling it twice would add every row again.
    /// </summary>
    public static List<PetInfo> petInfo = new List<PetInfo>();
    /// <summary>
    /// Loads the CSV named "pet" and turns each row from index 1 onward into a PetInfo, skipping
    /// row 0. Type and cost-type columns are strings mapped through StringToEnum; the other columns
    /// are read by key as int, float or bool.
    /// </summary>
    public static void Init()
    {
        CSVHelper dataCsv = new CSVHelper();
        dataCsv.Load("pet");
        for (int i = 1; i < dataCsv.Rows(); i++)
        {
            PetInfo pi = new PetInfo();
            pi.m_id = dataCsv.GetIntByRowAndKey(i, "id");
            pi.m_type = (PetType)StringToEnum.Convert(dataCsv.GetDataByRowAndKey(i, "type"), strType);
            pi.m_name = dataCsv.GetDataByRowAndKey(i, "name");
            pi.m_icon = dataCsv.GetDataByRowAndKey(i, "icon");
            pi.m_model = dataCsv.GetDataByRowAndKey(i, "model");
            pi.m_level = dataCsv.GetIntByRowAndKey(i, "lev");
            pi.m_tip = dataCsv.GetDataByRowAndKey(i, "tip");
            pi.m_speed = dataCsv.GetFloatByRowAndKey(i, "speed");
            pi.m_range = dataCsv.GetIntByRowAndKey(i, "range");
            pi.m_stealthTimeAdd = dataCsv.GetFloatByRowAndKey(i, "stealthtimeper");
            pi.m_crazyTimeAdd = dataCsv.GetFloatByRowAndKey(i, "crazytimeper");
            pi.m_coinAdd = dataCsv.GetFloatByRowAndKey(i, "coinper");
            pi.m_scoreAdd = dataCsv.GetFloatByRowAndKey(i, "scoreper");
            pi.m_score = dataCsv.GetIntByRowAndKey(i, "score");
            pi.m_timeAdd = dataCsv.GetFloatByRowAndKey(i, "timeper");
            pi.m_magTimeAdd = dataCsv.GetFloatByRowAndKey(i, "magnettimeper");
            pi.m_bootTimeAdd = dataCsv.GetFloatByRowAndKey(i, "boottimeper");
            // m_flyRange comes from the column keyed flytimeper.
            pi.m_flyRange = dataCsv.GetFloatByRowAndKey(i, "flytimeper");
            pi.m_skill1 = dataCsv.GetIntByRowAndKey(i, "skill1");
            pi.m_skill2 = dataCsv.GetIntByRowAndKey(i, "skill2");
            pi.m_buyCoin = dataCsv.GetIntByRowAndKey(i, "buycoin");
            pi.m_buyDiamond = dataCsv.GetIntByRowAndKey(i, "buydiamond");
            pi.m_buyType = (CostType)StringToEnum.Convert(dataCsv.GetDataByIdAndName(i, "Buytype"), strCostType);
            pi.m_lvType = (CostType)StringToEnum.Convert(dataCsv.GetDataByIdAndName(i, "Levtype"), strCostType);
            pi.m_buyCost = dataCsv.GetIntByRowAndKey(i, "Buynum");
            pi.m_lvCost = dataCsv.GetIntByRowAndKey(i, "Levnum");
            pi.m_fullCost = dataCsv.GetIntByRowAndKey(i, "Onecost");
            pi.m_isSell = dataCsv.GetBoolByRowAndKey(i, "sell");
            petInfo.Add(pi);
        }
    }
    /// <summary>
    /// Returns the first row whose type and level both match, or null; PlayerData's top-level and
    /// full-level checks rely on that null to detect a level the table lacks.
    /// </summary>
    public static PetInfo GetPetInfoByTypeAndLv(PetType pt, int level)
    {
        for (int i = 0; i < petInfo.Count; i++)
        {
            if (petInfo[i].m_type == pt && petInfo[i].m_level == level)
                return petInfo[i];
        }
        return null;
    }

    /// <summary>
    /// Adds one formatted line for each bonus above zero, in the fixed order coin, score, magnet,
    /// boot, fly, crazy, stealth. Each localized text is used as a format string that receives the
    /// raw value. A pet with no positive bonus yields an empty list.
    /// </summary>
    public static List<string> GetPetTip(PetInfo pi)
    {
        List<string> list = new List<string>();
        if (pi.m_coinAdd > 0)
        {
            list.Add(string.Format(Localization.Get("coinper"), pi.m_coinAdd));
        }
        if (pi.m_scoreAdd > 0)
        {
            list.Add(string.Format(Localization.Get("scoreper"), pi.m_scoreAdd));
        }
        if (pi.m_magTimeAdd > 0)
        {
            list.Add(string.Format(Localization.Get("magnettime"), pi.m_magTimeAdd));
        }
        if (pi.m_bootTimeAdd > 0)
        {
            list.Add(string.Format(Localization.Get("boottime"), pi.m_bootTimeAdd));
        }
        if (pi.m_flyRange > 0)
        {
            list.Add(string.Format(Localization.Get("flyrange"), pi.m_flyRange));
        }
        if (pi.m_crazyTimeAdd>0)
        {
            list.Add(string.Format(Localization.Get("crazytime"), pi.m_crazyTimeAdd));
        }
        if (pi.m_stealthTimeAdd > 0)
        {
            list.Add(string.Format(Localization.Get("stealthtime"), pi.m_stealthTimeAdd));
        }
        return list;
    }
    /// <summary>
    /// Applies the same tests in the same order as GetPetTip, so entry i of both lists describes
    /// the same bonus; each title key is the GetPetTip key followed by 1.
    /// </summary>
    public static List<string> GetPetTipTitle(PetInfo pi)
    {
        List<string> list = new List<string>();
        if (pi.m_coinAdd > 0)
        {
            list.Add(Localization.Get("coinper1"));
        }
        if (pi.m_scoreAdd > 0)
        {
            list.Add(Localization.Get("scoreper1"));
        }
        if (pi.m_magTimeAdd > 0)
        {
            list.Add(Localization.Get("magnettime1"));
        }
        if (pi.m_bootTimeAdd > 0)
        {
            list.Add(Localization.Get("boottime1"));
        }
        if (pi.m_flyRange > 0)
        {
            list.Add(Localization.Get("flyrange1"));
        }
        if (pi.m_crazyTimeAdd > 0)
        {
            list.Add(Localization.Get("crazytime1"));
        }
        if (pi.m_stealthTimeAdd > 0)
        {
            list.Add(Localization.Get("stealthtime1"));
        }
        return list;
    }
}
public class EncDecData
{
    /// <summary>
    /// XORs each byte of the text's Encoding.Default form with the four-byte key, cycling through
    /// it by i % key.Length. XOR with the same key twice restores the bytes, which is why this one
    /// method both encodes and decodes.
    /// </summary>
    static string encryptDecryptStr(string p)
    {
        byte[] key = { 0x00, 0x00, 0x00, 0x00 };
        byte[] inBytes = System.Text.Encoding.Default.GetBytes(p);
        for (int i = 0; i < inBytes.Length; i++)
        {
            inBytes[i] = (byte)(inBytes[i] ^ key[(i % key.Length)]);
        }
        return System.Text.Encoding.Default.GetString(inBytes);    //将字节数组转换为字符串
    }
    /// <summary>
    /// Turns the int into BitConverter's four bytes, Base64-encodes them and passes the text
    /// through the XOR; Decode undoes these steps in reverse order.
    /// </summary>
    static string Encode(int indata)
    {
        byte[] b = System.BitConverter.GetBytes(indata);
        return encryptDecryptStr(System.Convert.ToBase64String(b));
    }
    static int Decode(string indata)
    {
        return System.BitConverter.ToInt32(System.Convert.FromBase64String(encryptDecryptStr(indata)), 0);
    }

    /// <summary>
    /// 获取int
    /// </summary>
    /// <param name="key">键</param>
    /// <param name="defaultval">默认数值</param>
    public static int GetInt( string key, int defaultval)
    {
        // The presence check uses the raw key, the same key SetInt writes under.
        if (!PlayerPrefs.HasKey(key))
        {
            return defaultval;
        }
        return Decode(PlayerPrefs.GetString(key));
    }

    /// <summary>
    /// 获取string
    /// </summary>
    public static string GetString(string key)
    {
        // Unlike the int methods, the key itself also goes through the XOR, so strings saved with
        // SetString are found only through this method.
        return encryptDecryptStr(PlayerPrefs.GetString(encryptDecryptStr(key), string.Empty));
    }
    /// <summary>
    /// 保存string
    /// </summary>
    public static void SetString(string k, string v)
    {
        PlayerPrefs.SetString(encryptDecryptStr(k), encryptDecryptStr(v));
    }

    /// <summary>
    /// 获取int
    /// </summary>
    public static int GetInt(string key)
    {
        // There is no presence check here. For a missing key PlayerPrefs returns an empty string,
        // which decodes to zero bytes, and BitConverter.ToInt32 then throws. Use this overload
        // only for keys already written by SetInt.
        return Decode(PlayerPrefs.GetString(key));
    }
    /// <summary>
    /// 保存int
    /// </summary>
    public static void SetInt(string key, int value)
    {
        // The value is stored as a PlayerPrefs string, so these keys must be read back through
        // EncDecData.GetInt and not PlayerPrefs.GetInt.
        PlayerPrefs.SetString(key, Encode(value));
    }
}

/// <summary>
/// Persisted state of one actor. hat, cloth and ornament hold item ids, with -1 as the field
/// default. The tryOn fields hold the ids being previewed, and ActorSaveInfo never writes them to
/// storage.
/// </summary>
public class ActorSaveData
{
    public ActorType actorType;
    public int level = 1;
    public int hat = -1;
    public int cloth = -1;
    public int ornament = -1;
    public int tryOnHat = -1;
    public int tryOnCloth = -1;
    public int tryOnOrnament = -1;
    public bool isUnlock;
}
/// <summary>
/// Per-run entry built by PlayerData.SetSelectActor; it records whether an actor has been used in
/// the current run and whether it is available.
/// </summary>
public class ActorRelive
{
    public ActorType actorType;
    public bool isUsed;
    public bool isUnlock;
}
public class ActorSaveInfo
{
    /// <summary>
    /// Four slots, one per actor index, filled on first read like PetSaveInfo.
    /// </summary>
    private ActorSaveData[] m_actorList = new ActorSaveData[4];
    public int Length
    {
        get { return m_actorList.Length; }
    }
    /// <summary>
    /// The getter reads level (default 1), hat, cloth and ornament (each default 1) and the unlock
    /// flag (default 0) through EncDecData. It copies the equipped ids into the try-on fields and
    /// caches the result. The setter writes type, level, the three equipped ids and the unlock
    /// flag, but not the try-on fields. As with pets, a changed object persists only once it is
    /// assigned back.
    /// </summary>
    public ActorSaveData this[int index]
    {
        get
        {
            if (index >= 0 && index < m_actorList.Length && m_actorList[index] != null)
                return m_actorList[index];
            ActorSaveData data = new ActorSaveData();
            string str = string.Format("actor{0}:Type", index);
            str = string.Format("actor{0}:Level", index);
            int intlevel = EncDecData.GetInt(str, 1);
            str = string.Format("actor{0}:hat", index);
            int intHat = EncDecData.GetInt(str, 1);
            str = string.Format("actor{0}:cloth", index);
            int intCloth = EncDecData.GetInt(str, 1);
            str = string.Format("actor{0}:ornament", index);
            int intOrnament = EncDecData.GetInt(str, 1);
            str = string.Format("actor{0}:isUnlock", index);
            int intIsUnlock = EncDecData.GetInt(str, 0);
            bool boolIsUnlock = intIsUnlock > 0 ? true : false;
            // Actor 0 counts as unlocked whenever its stored level is 1, including a new save
            // where nothing is stored yet, so a new save starts with actor 0 available.
            if (index == 0 && intlevel == 1)
                boolIsUnlock = true;
            data.actorType = (ActorType)index;
            data.level = intlevel;
            data.hat = intHat;
            data.cloth = intCloth;
            data.ornament = intOrnament;
            data.tryOnHat = intHat;
            data.tryOnCloth = intCloth;
            data.tryOnOrnament = intOrnament;
            data.isUnlock = boolIsUnlock;
            m_actorList[index] = data;
            return m_actorList[index];
        }
        set
        {
            m_actorList[index] = value;
            string str = string.Format("actor{0}:Type", index);
            EncDecData.SetInt(str, (int)m_actorList[index].actorType);
            str = string.Format("actor{0}:Level", index);
            EncDecData.SetInt(str, m_actorList[index].level);
            str = string.Format("actor{0}:hat", index);
            EncDecData.SetInt(str, m_actorList[index].hat);
            str = string.Format("actor{0}:cloth", index);
            EncDecData.SetInt(str, m_actorList[index].cloth);
            str = string.Format("actor{0}:ornament", index);
            EncDecData.SetInt(str, m_actorList[index].ornament);
            str = string.Format("actor{0}:isUnlock", index);
            bool boolIsUnlock = m_actorList[index].isUnlock;
            EncDecData.SetInt(str, boolIsUnlock ? 1 : 0);
        }
    }
    /// <summary>
    /// For each actor index, SetNodeTexture runs first because SetActorBodyModel reads the texture
    /// and cloth-node caches it fills. The method then applies the equipped cloth and hat to the UI
    /// role model and resets the matching try-on ids. It reads PlayerData.m_actorListInfo, so that
    /// shared instance must already exist.
    /// </summary>
    public void InitEquip()
    {
        for (int i = 0; i < m_actorList.Length; i++)
        {
            PlayerData.SetNodeTexture(i);
            PlayerData.SetActorBodyModel(i, PlayerData.m_actorListInfo[i].cloth);
            PlayerData.m_actorListInfo[i].tryOnCloth = PlayerData.m_actorListInfo[i].cloth;
            PlayerData.SetActorHatModel(i, PlayerData.m_actorListInfo[i].hat);
            PlayerData.m_actorListInfo[i].tryOnHat = PlayerData.m_actorListInfo[i].hat;
        }
    }

}
