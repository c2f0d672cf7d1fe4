/*
 * Loads the character table from the "attribute" data file into a static list and answers lookups
 * on it. Init must run before any lookup. Each lookup scans the list in file order and returns the
 * first match or null. GetActorTip turns the coin and score bonuses into localized text lines.
 */
using UnityEngine;

/// <summary>
/// 人物表
/// </summary>
public class ActorAttribute{
	public int m_index;
	public ActorType m_type;
	public string m_icon;
	public string m_name;
	public int m_level;
	public int m_hp;
	public int m_apm;
	public float m_mpRecover;
	public int m_speed;
	public int m_jump;
	public int m_coinAdd;
	public int m_scoreAdd;
	public int m_fruits;
	public string m_tip1;
	public string m_tip2;
	public CostType m_buyType;
	public int m_buyCost;
	public CostType m_lvType;
	public int m_lvCost;
	public int m_fullCost;
	public System.Collections.Generic.List<string> m_soundList = new System.Collections.Generic.List<string>();
}

public class ActorData
{
	public static System.Collections.Generic.List<ActorAttribute> attributelist = new System.Collections.Generic.List<ActorAttribute>();
	/// <summary>
	/// The buy and level cost-type columns are converted against this array and then cast to
	/// CostType.
	/// </summary>
	public static string[] strCostType = new string[]{
		"Coin",
		"Diamond",
	};
	
	public static void Init(){
		CSVHelper load = new CSVHelper();
		load.Load("attribute");
		
		// Row 0 is skipped. Each later row becomes one ActorAttribute, appended in file order.
		for(int i = 1;i < load.Rows();i++){
			ActorAttribute cha = new ActorAttribute();
			cha.m_index = load.GetIntByRowAndKey(i,"id");
			cha.m_type = (ActorType)load.GetIntByRowAndKey(i,"job");
			cha.m_name = load.GetDataByRowAndKey(i,"name");
			cha.m_icon = load.GetDataByRowAndKey(i,"icon");
			cha.m_level = load.GetIntByRowAndKey(i,"lev");
			cha.m_hp = load.GetIntByRowAndKey(i,"hp");
			cha.m_apm = load.GetIntByRowAndKey(i,"APM");
			cha.m_speed = load.GetIntByRowAndKey(i,"speed");
			cha.m_mpRecover = load.GetFloatByRowAndKey(i,"mp_rec");
			cha.m_jump = load.GetIntByRowAndKey(i,"jump");
			cha.m_coinAdd = load.GetIntByRowAndKey(i,"coinper");
			cha.m_scoreAdd = load.GetIntByRowAndKey(i, "scoreper");
			cha.m_fruits = load.GetIntByRowAndKey(i, "Fruits");
			cha.m_tip1 = load.GetDataByRowAndKey(i,"tip");
			cha.m_tip2 = load.GetDataByRowAndKey(i,"tip2");
			cha.m_buyType = (CostType)StringToEnum.Convert(load.GetDataByIdAndName(i,"Buytype"),strCostType);
			cha.m_lvType = (CostType)StringToEnum.Convert(load.GetDataByIdAndName(i,"Levtype"),strCostType);
			cha.m_buyCost = load.GetIntByRowAndKey(i,"Buycost");
			cha.m_lvCost = load.GetIntByRowAndKey(i,"Levcost");
			cha.m_fullCost = load.GetIntByRowAndKey(i,"Onecost");
			// The Sound cell holds comma-separated names; for example, "a,b" adds two entries to
			// m_soundList.
			string[] sound_list = load.GetDataByRowAndKey(i,"Sound").Split(',');
			for(int j=0; j<sound_list.Length; j++)
			{
				cha.m_soundList .Add (sound_list[j]);
			}
			attributelist.Add(cha);
		}
	}


	public static ActorAttribute GetAttributeByIndex(int index){

		foreach(ActorAttribute i in attributelist) {
			if(i.m_index == index) {
				return i;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Matches both job type and level, and the first such row in file order wins.
	/// </summary>
	public static ActorAttribute GetAttributeByTypeAndLv(ActorType type,int lv){
		foreach(ActorAttribute i in attributelist) {
			if(i.m_type == type && i.m_level == lv ) {
				return i;
			}
		}
		
		return null;
	}

	public static System.Collections.Generic.List<string> GetActorTip(ActorAttribute aab)
	{
		System.Collections.Generic.List<string> s = new System.Collections.Generic.List<string>();
		// Only positive bonuses produce a line, each formatted with the bonus as the first
		// argument. A character with neither bonus gives an empty list.
		if(aab.m_coinAdd > 0) {
			s.Add(string.Format(Localization.Get("coinper"),aab.m_coinAdd));
		}
		if(aab.m_scoreAdd > 0) {
			s.Add(string.Format(Localization.Get("scoreper"),aab.m_scoreAdd));
		}
		return s;
	}
}
