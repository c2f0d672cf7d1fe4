/*
 * Fills an actor's level-up card with icon, background, level, HP and coin and score bonuses. When
 * islvBef is false and the actor is below its top level, it shows the next level's values;
 * otherwise it shows the current ones.
 */
using UnityEngine;
using Umeng;

public class LevelUpPanel : MonoBehaviour {

	public GameObject m_txtTitle;
	public GameObject m_objIcon;
	public GameObject m_txtlv;

	public GameObject m_objBack;

	public HpPanel m_hp;

	/// <summary>
	/// SetActorInfo writes to the first two entries, so the list needs at least two labels.
	/// </summary>
	public System.Collections.Generic.List<UILabel> m_txtInfo;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetActorInfo(ActorType type , bool islvBef)
	{
		int curlv = PlayerData.m_actorListInfo[(int)type].level;
		ActorAttribute attr = PlayerData.GetActorInfoByType(type);
		m_objIcon.GetComponent<UISprite>().spriteName =  attr.m_icon;

		// Actor types not listed keep whatever background sprite was already set.
		switch(type)
		{
            case ActorType.Actor_Type_Jojo:
                m_objBack.GetComponent<UISprite>().spriteName = "bg_head_4";
                break;
            case ActorType.Actor_Type_Lala:
                m_objBack.GetComponent<UISprite>().spriteName = "bg_head_1";
                break;
            case ActorType.Actor_Type_Titi:
                m_objBack.GetComponent<UISprite>().spriteName = "bg_head_3";
                break;
            case ActorType.Actor_Type_Tutu:
                m_objBack.GetComponent<UISprite>().spriteName = "bg_head_2";
                break;
            default: break;
		}

		int curHp = attr.m_hp;
		int curCoinAdd = attr.m_coinAdd;
		int curScoreAdd = attr.m_scoreAdd;
		// Example: an actor at level 3 with islvBef false shows "lv4" and level 4's HP and
		// bonuses. At top level it stays on level 3's values.
		if (!islvBef && !PlayerData.IsActorTopLevelByType(type))
		{
			curlv++;
			ActorAttribute attrNext = ActorData.GetAttributeByTypeAndLv(type,curlv);
			curHp = attrNext.m_hp;
			curCoinAdd = attrNext.m_coinAdd;
			curScoreAdd = attrNext.m_scoreAdd;
		}

		m_txtlv.GetComponent<UILabel>().text = string.Format("lv{0}",curlv);
		m_hp.SetCurHp(curHp);
		m_txtInfo[0].text = string.Format(Localization.Get("coinper"), curCoinAdd);
		m_txtInfo[1].text = string.Format(Localization.Get("scoreper"), curScoreAdd);
	}

}
