/*
 * Shows the hat, cloth and neck slots of the selected actor on the dress page, and sends taps on
 * those slots to the dress-selection screen. Start registers the shared instance, wires the
 * buttons and draws the slots. RefreshDressUI first resets every slot to an empty look, then fills
 * each slot whose saved item id resolves to an item of the type that slot checks. UIPlayerList
 * also calls it when the actor changes. Page begin and end are reported to Umeng analytics from
 * Start and OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using Umeng;

public class UIPlayerDress : MonoBehaviour {
	public GameObject m_btnDefine;
	public GameObject m_btnHat;
	public GameObject m_btnCloth;
	public GameObject m_btnNeck;
	
	public GameObject m_bkHat;
	public GameObject m_bkCloth;
	public GameObject m_bkNeck;

	public GameObject m_txtHatFunc1;
	public GameObject m_txtHatFunc2;
	public GameObject m_txtClothFunc1;
	public GameObject m_txtClothFunc2;
	public GameObject m_txtNeckFunc1;
	public GameObject m_txtNeckFunc2;

	public List<GameObject> m_progress;

	[HideInInspector]
	public static UIPlayerDress instance = null;

	// Use this for initialization
	void Start () {
		// Set in Start, not Awake, so the instance stays null until this page has started;
		// UIPlayerList checks it for null before refreshing.
		instance = this;

		UIEventListener.Get(m_btnCloth).onClick = OnCloth;
		UIEventListener.Get(m_btnHat).onClick = OnHat;
		UIEventListener.Get(m_btnNeck).onClick = OnNeck;
		UIEventListener.Get(m_btnDefine).onClick = OnDefine;

		RefreshDressUI();
		Analytics.PageBegin("Dress");
	}

	void OnDestroy()
	{
		Analytics.PageEnd("Dress");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDefine(GameObject obj)
	{
		// The sender check ignores clicks routed here from any other object.
		if(m_btnDefine == obj){
			OnReturn();
		}
	}
	
	void OnTurnLeft(GameObject obj)
	{

	}
	
	void OnTurnRight(GameObject obj)
	{

	}

	/// <summary>
	/// The three slot handlers differ only in the analytics event name and the DressType they pass.
	/// Each one shows the shared select-dress screen and then picks its category.
	/// </summary>
	void OnHat(GameObject obj)
	{
		Analytics.Event("Click hat page");
		SoundManager.instance.PlayingSound("ok");
		UIManage.instance.ShowSelectDress();
		UISelectDress selDress  = UIManage.instance.m_SelectDress.GetComponent<UISelectDress>();
		selDress.SelectDress(UISelectDress.DressType.DressHat);
	}

	void OnCloth(GameObject obj)
	{
		Analytics.Event("Click cloth page");
		SoundManager.instance.PlayingSound("ok");
		UIManage.instance.ShowSelectDress();
		UISelectDress selDress  = UIManage.instance.m_SelectDress.GetComponent<UISelectDress>();
		selDress.SelectDress(UISelectDress.DressType.DressCloths);
	}

	void OnNeck(GameObject obj)
	{
		Analytics.Event("Click neck page");
		SoundManager.instance.PlayingSound("ok");
		UIManage.instance.ShowSelectDress();
		UISelectDress selDress  = UIManage.instance.m_SelectDress.GetComponent<UISelectDress>();
		selDress.SelectDress(UISelectDress.DressType.DressOrnament);
	}

	public void RefreshDressUI()
	{
		// Every label and sprite is cleared first. A slot with no item, an unknown id or an item
		// of another type therefore shows the empty background instead of the previous actor's
		// gear.
		UILabel txtHatFunc = m_txtHatFunc1.GetComponent<UILabel>();
		UILabel txtHatFunc2 = m_txtHatFunc2.GetComponent<UILabel>();
		txtHatFunc.text = string.Empty;
		txtHatFunc2.text = string.Empty;

		UILabel txtClothFunc = m_txtClothFunc1.GetComponent<UILabel>();
		UILabel txtClothFunc2 = m_txtClothFunc2.GetComponent<UILabel>();
		txtClothFunc.text = string.Empty;
		txtClothFunc2.text = string.Empty;

		UILabel txtNeckFunc = m_txtNeckFunc1.GetComponent<UILabel>();
		UILabel txtNeckFunc2 = m_txtNeckFunc2.GetComponent<UILabel>();
		txtNeckFunc.text = string.Empty;
		txtNeckFunc2.text = string.Empty;

		UISprite bkHat = m_bkHat.GetComponent<UISprite>();
		bkHat.spriteName = "bg_none_list";

		UISprite bkCloth = m_bkCloth.GetComponent<UISprite>();
		bkCloth.spriteName = "bg_none_list";

		UISprite bkNeck = m_bkNeck.GetComponent<UISprite>();
		bkNeck.spriteName = "bg_none_list";

		UISprite icnHat = m_btnHat.GetComponent<UISprite>();
		icnHat.spriteName = string.Empty;

		UISprite icnCloth = m_btnCloth.GetComponent<UISprite>();
		icnCloth.spriteName = string.Empty;

		UISprite icnNeck = m_btnNeck.GetComponent<UISprite>();
		icnNeck.spriteName = string.Empty;

		// Each of the actor's hat, cloth and ornament ids is looked up in ItemData; a null result
		// leaves that slot empty.
		ActorSaveData actorInfo = PlayerData.GetSelectActor();
		ItemInfo itemInfo = ItemData.GetItemInfoByID(actorInfo.hat);
		// The hat slot is filled only when the item's type equals ItemType.Item_Type_Max.
		if(itemInfo != null && itemInfo.m_type == ItemType.Item_Type_Max){
			bkHat.spriteName = "bg_cap_list";
			icnHat.spriteName = itemInfo.m_icon;

			// A negative property index means no property. Otherwise it selects a localization key
			// from ItemData.strPropertyType, and the value is formatted into it. For example,
			// index 2 with value 10 puts 10 into the localized text of strPropertyType[2].
			if((int)itemInfo.m_propery1 >= 0){
				txtHatFunc.text = string.Format(Localization.Get(ItemData.strPropertyType[(int)itemInfo.m_propery1])
				                                ,itemInfo.m_properyValue1);
			}

			if((int)itemInfo.m_propery2 >= 0){
				txtHatFunc2.text = string.Format(Localization.Get(ItemData.strPropertyType[(int)itemInfo.m_propery2])
				                                ,itemInfo.m_properyValue2);
			}
		}

		itemInfo = ItemData.GetItemInfoByID(actorInfo.cloth);
		if(itemInfo != null && itemInfo.m_type == ItemType.Item_Type_Clothes){
			bkCloth.spriteName = "bg_dress_list";
			icnCloth.spriteName = itemInfo.m_icon;

			if((int)itemInfo.m_propery1 >= 0){
				txtClothFunc.text = string.Format(Localization.Get(ItemData.strPropertyType[(int)itemInfo.m_propery1])
				                                ,itemInfo.m_properyValue1);
			}
			
			if((int)itemInfo.m_propery2 >= 0){
				txtClothFunc2.text = string.Format(Localization.Get(ItemData.strPropertyType[(int)itemInfo.m_propery2])
				                                ,itemInfo.m_properyValue2);
			}
		}

		itemInfo = ItemData.GetItemInfoByID(actorInfo.ornament);
		if(itemInfo != null && itemInfo.m_type == ItemType.Item_Type_Ornament){
			bkNeck.spriteName = "bg_ornament_list";
			icnNeck.spriteName = itemInfo.m_icon;

			if((int)itemInfo.m_propery1 >= 0){
				txtNeckFunc.text = string.Format(Localization.Get(ItemData.strPropertyType[(int)itemInfo.m_propery1])
				                                ,itemInfo.m_properyValue1);
			}
			
			if((int)itemInfo.m_propery2 >= 0){
				txtNeckFunc2.text = string.Format(Localization.Get(ItemData.strPropertyType[(int)itemInfo.m_propery2])
				                                ,itemInfo.m_properyValue2);
			}
		}
	}

	/// <summary>
	/// Plays the back sound and returns to the select-player screen.
	/// </summary>
	void OnReturn()
	{
		SoundManager.instance.PlayingSound("back");
		UIManage.instance.ShowSelectPlayer();
	}
}
