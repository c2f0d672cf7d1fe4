/*
 * Runs the in-run HUD. Each frame it reads the shared GameAttribute for coins, score, life,
 * treasure and flight energy, then copies them into NGUI widgets. Button listeners wired in Start
 * spend stored items through PlayerData and start effects on Controller.instace. Flight energy
 * (m_mp) refills once per elapsed second in Update, and the fly button works only when it sits at
 * exactly 100. Pausing, from the button or from the app going to background, stops PlayerForward
 * and GameAttribute and opens a dialog; resuming goes through the WaitResume countdown panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIGamePlay : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so other scripts can reach the HUD; the last instance to wake replaces
	/// any earlier one.
	/// </summary>
	public static UIGamePlay instance = null;
	
	public GameObject m_txtRunMeter;
	public GameObject m_txtCoins;
	public GameObject m_coinIcon;
	/// <summary>
	/// One toggle per life point, in display order; SetHp switches them on starting from index 0.
	/// </summary>
	public List<GameObject> m_hp;
	public GameObject m_txtName;
	/// <summary>
	/// Kept in a fixed order that OnUseSkill compares against: index 0 magnet, 1 shield, 2 double
	/// coins. The count labels in m_skillNum use the same indices.
	/// </summary>
	public List<GameObject> m_skill;
	public List<UILabel> m_skillNum;
	public GameObject m_startItem;
	public GameObject m_treasure;
	public GameObject m_treasureNum;
	public GameObject m_btnCrazy;
	public GameObject m_flyItem;
	public GameObject m_flyShield;
	/// <summary>
	/// Shown instead of m_flyShield once flight energy is full.
	/// </summary>
	public GameObject m_flyBlick;
	/// <summary>
	/// Overlay that ActiveFlash fades out while UpdateFlashPos keeps it over the character.
	/// </summary>
	public GameObject flashObj;
	/// <summary>
	/// Holds a WaitResume component; ShowResume toggles it.
	/// </summary>
	public GameObject m_waitResume;
	public GameObject m_btnPause;

	public UILabel m_txtFlyCDTime;
	public UILabel m_txtCrazyNum;
	
	public UIEventListener m_btnBuyCrazy;
		
	/// <summary>
	/// Guide prefab instance created in Start as a sibling of this HUD.
	/// </summary>
	GameObject guideObj = null;
	
	/// <summary>
	/// Cleared in Start during the new-player guide; while false the crazy button does nothing.
	/// </summary>
	[HideInInspector]
	public bool m_isUseCrazy = true;
	
	/// <summary>
	/// Accumulates frame time; each time it reaches one second, Update runs one energy tick and
	/// resets it to zero.
	/// </summary>
	private float m_seconds = 0.0f;	
	
	/// <summary>
	/// Seconds left until energy is full, shown on m_txtFlyCDTime; SetMaxFlyCDTime sets it and each
	/// tick lowers it by one.
	/// </summary>
	private float m_flyCDTime = 0.0f;
	private int m_maxFlyCDTime = 0;	

	/// <summary>
	/// Cached copy of the stored crazy item count; the crazy button and the purchase callback
	/// change it and write it back with PlayerData.SetItemNum.
	/// </summary>
	private int m_useCrazyNum = 0;
	
	/// <summary>
	/// Ticks left before the start item button hides; starting at 5 it counts 5 down to 0 and
	/// disappears on the sixth one-second tick.
	/// </summary>
	private float m_startItemTime = 5f;
	
	void Awake () 
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		// All skill buttons and the crazy button share OnUseSkill, which tells them apart by
		// comparing the clicked object.
		for(int i = 0; i < m_skill.Count; i++)
		{
			UIEventListener.Get(m_skill[i]).onClick = OnUseSkill;
		}
		
		UIEventListener.Get(m_btnCrazy).onClick = OnUseSkill;
		
		UIEventListener.Get(m_flyItem).onClick = OnUseFlyItem;

		UIEventListener.Get(m_btnPause).onClick = OnPause;
		
		UIEventListener.Get(m_startItem).onClick = OnStartItem;

		// Life icons start from the selected actor's hp; Update then overwrites them every frame
		// from GameAttribute.life.
		ActorAttribute actor = PlayerData.GetCurActorInfo();
		
		if(actor != null)
		{
			SetHp(actor.m_hp);
		}

		UpdateSkill();
		
		ItemSaveData nItemInfo = PlayerData.m_itemListInfo[(int)ItemType.Item_Type_Fly];
		ItemInfo info = ItemData.GetItemInfoByTypeAndLv(ItemType.Item_Type_Fly,nItemInfo.level);
		
		// The icon shows the stored fly item count, but it is set only when level data exists for
		// the saved fly level.
		if(info != null)
		{
			m_startItem.GetComponent<ItemIcon>().SetItem("button_r_orange", nItemInfo.num);
		}
		// The guide prefab is loaded from Resources and parented to this HUD's parent.
		guideObj = NGUITools.AddChild(this.gameObject.transform.parent.gameObject,Resources.Load<GameObject>("Prefabs/UI/GameGuide"));
		// During the new-player guide the crazy button is disabled and the start item hidden.
		if(GameAttribute.gameAttribute.isNewGuideLines)
		{
			m_isUseCrazy = false;
			m_startItem.SetActive(false);
		}
		// Read once here; from then on the crazy button checks the cached m_useCrazyNum.
		m_useCrazyNum = PlayerData.GetItemNum(ItemType.Item_Type_Crazy);
		m_txtCrazyNum.text = string.Format("×{0}", m_useCrazyNum);
		// Opens a timed "Running" analytics event.
		Umeng.Analytics.EventBegin("Running");
	}
	
	public void SetMaxFlyCDTime()
	{
		// Converts missing energy into whole seconds at the per-tick recovery rate. With m_mp 0
		// and m_mpRecover 5, (100 - 0) / 5 = 20, so the label shows 20 and Update counts it down
		// each second.
		m_maxFlyCDTime = Mathf.FloorToInt((100.0f - GameAttribute.gameAttribute.m_mp) / GameAttribute.gameAttribute.m_mpRecover);
		m_flyCDTime = m_maxFlyCDTime;
		
		m_txtFlyCDTime.text = string.Format("{0}", Mathf.FloorToInt(m_flyCDTime));
	}
	
	/// <summary>
	/// Fades flashObj from opaque to transparent over 0.5 s and hides it when the tween finishes.
	/// For the same 0.5 s it keeps the flash above the controller's character.
	/// </summary>
	public void ActiveFlash()
	{
		TweenAlpha ta = TweenAlpha.Begin(flashObj, 0.5f, 1);
		// Begin only sets the duration; overriding from and to makes the fade always run 1 to 0,
		// whatever the current alpha.
		ta.from = 1f;
		ta.to = 0f;
		ta.Play(true);
		ta.SetOnFinished(TurnOffFlash);
		flashObj.SetActive(true);
		
		StartCoroutine(UpdateFlashPos());
	}
	
	void TurnOffFlash()
	{
		flashObj.SetActive(false);
	}
	
	/// <summary>
	/// Repositions once per frame for 0.5 s, the same length as the fade.
	/// </summary>
	IEnumerator UpdateFlashPos()
	{
		float time = 0.5f;
		while(time>0.0f)
		{
			WorldToUI(Controller.instace.gameObject);
			time -= Time.deltaTime;
			yield return 0;
		}
	}
	
	/// <summary>
	/// Projects a point 2.8 units above the target through the main camera to the screen. It then
	/// maps that point back through the camera that renders flashObj's layer, so the flash sits
	/// over the character in UI space.
	/// </summary>
	void WorldToUI(GameObject target)
	{
		Vector3 v = target.transform.position;
		v.y += 2.8f;		
		Vector3 pos = Camera.main.WorldToScreenPoint(v);
		
		// Fixed depth in front of the UI camera for ScreenToWorldPoint; the depth from the main
		// camera projection is discarded.
		pos.z = 1.0f;
	
		Camera camera = NGUITools.FindCameraForLayer(flashObj.layer);
		
		Vector3 newv = camera.ScreenToWorldPoint(pos);
	
		flashObj.transform.position = new Vector3(newv.x, newv.y, newv.z);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Coin, score, life and treasure displays are rewritten every frame from GameAttribute,
		// not only when a value changes.
		SetGetIcon((int)(GameAttribute.gameAttribute.m_coinAdd.m_base));
		
		SetRunMeter((int)(GameAttribute.gameAttribute.m_scoreAdd.m_base));
		
		SetHp((int)GameAttribute.gameAttribute.life);
		
		// The treasure counter appears only while at least one treasure is held.
		if(GameAttribute.gameAttribute.treasureNum > 0)
		{
			m_treasure.SetActive(true);
			m_treasureNum.GetComponent<UILabel>().text = string.Format("x{0}",GameAttribute.gameAttribute.treasureNum);		
		}
		else
		{
			m_treasure.SetActive(false);
		}
		ActorType nActorType = PlayerData.GetCurUseActor();
		ActorAttribute actorInfo = PlayerData.GetActorInfoByType(nActorType);
		
		// One energy tick per second of unpaused play. While paused, the else branch keeps adding
		// frame time, so a tick fires on the first frame after resuming.
		if(m_seconds >= 1.0f && !GameAttribute.gameAttribute.IsPause())
		{
			m_flyCDTime--;
			// Energy grows by m_mpRecover each tick. Once it reaches 100 it is clamped to exactly
			// 100, which lets the equality check in OnUseFlyItem pass, and the ready sprite
			// replaces the cooldown cover.
			GameAttribute.gameAttribute.m_mp += GameAttribute.gameAttribute.m_mpRecover;
			if(GameAttribute.gameAttribute.m_mp < 100.0f)
			{
				m_txtFlyCDTime.text = string.Format("{0}", Mathf.FloorToInt(m_flyCDTime));			
				m_flyShield.SetActive(true);
				m_flyBlick.SetActive(false);
			}
			else
			{
				GameAttribute.gameAttribute.m_mp = 100.0f;
				m_flyShield.SetActive(false);
				m_flyBlick.SetActive(true);
			}
			m_seconds = 0.0f;
			if(m_startItemTime > 0)
				m_startItemTime --;
			else
				m_startItem.SetActive(false);
			
		}
		else
		{
			m_seconds += Time.deltaTime;
		}
		// The cover shrinks as energy fills: at m_mp 25 the fill is 0.75, at 100 it is 0.
		m_flyShield.GetComponent<UISprite>().fillAmount = 1.0f - GameAttribute.gameAttribute.m_mp / 100.0f;
	}
	
	/// <summary>
	/// Switches the first hp toggles on and the rest off. With three icons and hp 2, indices 0 and
	/// 1 are on and 2 is off; hp of 0 or less clears all, and hp above the count lights all.
	/// </summary>
	public void SetHp(int hp)
	{
		for(int i = 0; i < m_hp.Count; i++)
		{
			m_hp[i].GetComponent<UIToggle>().value = false;
			if(hp > i)
				m_hp[i].GetComponent<UIToggle>().value = true;
		}
	}

	public void SetRunMeter(int meter)
	{
		m_txtRunMeter.GetComponent<UILabel>().text = string.Format("{0}",meter);
	}
	
	public void SetGetIcon(int coins)
	{
		m_txtCoins.GetComponent<UILabel>().text = string.Format("{0}",coins);
	}

	/// <summary>
	/// 吸铁石
	/// </summary>
	public void SetMagnetNum(int num)
	{
		m_skillNum[0].text = string.Format("x{0}",num);
	}
	
	/// <summary>
	/// 保护盾
	/// </summary>
	public void SetSheildNum(int num)
	{
		m_skillNum[1].text = string.Format("x{0}",num);
	}
		
	/// <summary>
	/// 双倍金币
	/// </summary>
	public void SetDoubleCoinsNum(int num)
	{
		m_skillNum[2].text = string.Format("x{0}",num);
	}

	/// <summary>
	/// Ignored once the character is dead. The voice line plays on every click, but flight starts
	/// only when energy is exactly 100 and no item jump is in progress. Flight uses the fly item's
	/// level data, and no stored fly item is consumed here.
	/// </summary>
	public void OnUseFlyItem(GameObject obj)
	{
		if(Controller.instace.isDead)
			return ;
		if(obj == m_flyItem)
		{
			Umeng.GA.Use("fly",1,0.0f);
			if(PlayerData.GetActorSex(PlayerData.GetCurUseActor()))
			{
				SoundManager.instance.PlayingSound("flynan");
			}
			else
			{
				SoundManager.instance.PlayingSound("flynv");
			}
			if(GameAttribute.gameAttribute.m_mp == 100.0f && !Controller.instace.isItemJump)
			{
				ItemSaveData nItemInfo = PlayerData.m_itemListInfo[(int)ItemType.Item_Type_Fly];
				ItemInfo info = ItemData.GetItemInfoByTypeAndLv(ItemType.Item_Type_Fly,nItemInfo.level);
				if(info != null)
				{
					Controller.instace.Flying(info.m_properyValue1, info.m_properyValue2);
				}
				
				// Energy must be zeroed before SetMaxFlyCDTime, which derives the countdown from
				// the current m_mp; with recovery 5 the countdown restarts at 20.
				GameAttribute.gameAttribute.m_mp = 0;
				
				SetMaxFlyCDTime();
			}

			Debug.Log("Click Fly Item");
		}
	}
	
	/// <summary>
	/// 点击技能按钮
	/// </summary>
	void OnUseSkill(GameObject obj)
	{
		if (Controller.instace.isDead)
			return;
		if(obj == m_skill[0])
		{
			Umeng.GA.Use("磁铁",1,0.0f);
			ItemSaveData nItemInfo = PlayerData.m_itemListInfo[(int)ItemType.Item_Type_Magnet];
			ItemInfo info = ItemData.GetItemInfoByTypeAndLv(ItemType.Item_Type_Magnet,nItemInfo.level);
			
			if(nItemInfo.num > 0)
			{
				SoundManager.instance.PlayingSound("citie");
				// The magnet value passed is the level's first property plus any magnet-time bonus
				// from Item.GetAddEffect.
				Controller.instace.Magnet(info.m_properyValue1+ Item.GetAddEffect(PropertyType.Property_Type_MagnetTime));
				int nValue = nItemInfo.num - 1;
				PlayerData.SetItemNum(ItemType.Item_Type_Magnet, nValue);
			}
			else
			{
				UIPlayManage.instance.ShowItemShop(true);
			}
			
			Debug.Log("Click Magnet Item");
		}
		else if(obj == m_skill[1])
		{
			Umeng.GA.Use("保护盾",1,0.0f);
			ItemSaveData nItemInfo = PlayerData.m_itemListInfo[(int)ItemType.Item_Type_Shield];
			ItemInfo info = ItemData.GetItemInfoByTypeAndLv(ItemType.Item_Type_Shield,nItemInfo.level);
			
			if(nItemInfo.num > 0)
			{
				
				if(PlayerData.GetActorSex(PlayerData.GetCurUseActor()))
				{
					SoundManager.instance.PlayingSound("hudunnan");
				}
				else
				{
					SoundManager.instance.PlayingSound("hudunnv");
				}
				
				// The shield value passed is the level's first property plus the bonus for
				// Property_Type_BootTime.
				Controller.instace.Protect(info.m_properyValue1 + Item.GetAddEffect(PropertyType.Property_Type_BootTime));
				int nValue = nItemInfo.num - 1;
				PlayerData.SetItemNum(ItemType.Item_Type_Shield,nValue);
			}
			else
			{
				UIPlayManage.instance.ShowItemShop(true);
			}
			
			Debug.Log("Click shield Item");
		}
		else if(obj == m_skill[2])
		{
			Umeng.GA.Use("双倍金币",1,0.0f);
			ItemSaveData nItemInfo = PlayerData.m_itemListInfo[(int)ItemType.Item_Type_Double];
			ItemInfo info = ItemData.GetItemInfoByTypeAndLv(ItemType.Item_Type_Double,nItemInfo.level);
			
			if(nItemInfo.num > 0)
			{
				if(PlayerData.GetActorSex(PlayerData.GetCurUseActor()))
				{
					SoundManager.instance.PlayingSound("doublecoinnan");
				}
				else
				{
					SoundManager.instance.PlayingSound("doublecoinnv");
				}
				int nValue = nItemInfo.num - 1;
				// The coin multiplier comes from the second property and is stored before Multiply
				// is called with the first.
				GameAttribute.gameAttribute.multiplyValue = info.m_properyValue2;
				PlayerData.SetItemNum(ItemType.Item_Type_Double, nValue);

				Controller.instace.Multiply(info.m_properyValue1);
			}
			else
			{
				UIPlayManage.instance.ShowItemShop(true);
			}
			
			Debug.Log("Click Double Coins Item");
		}
		else if(obj == m_btnCrazy)
		{
            //飞行状态按疯狂钻按钮
			if(Controller.instace.isFlying || !m_isUseCrazy)
				return ;
            if (Controller.instace.isSlantFly)
                return;
			if(m_useCrazyNum > 0)
			{
				// The count is lowered and saved before TakeCost. The effect starts only if
				// TakeCost succeeds, using the first property plus the crazy-time bonus, and the
				// second property.
				m_useCrazyNum--;
				m_txtCrazyNum.text = string.Format("×{0}", m_useCrazyNum);
				PlayerData.SetItemNum(ItemType.Item_Type_Crazy, m_useCrazyNum);
				ItemInfo info = ItemData.GetItemInfoByType(ItemType.Item_Type_Crazy);
				bool  ok = PlayerData.TakeCost(info.m_buyType,info.m_buyCost);
				if(ok)
				{
					float protectTime = ItemData.GetItemInfoByType(ItemType.Item_Type_Crazy).m_properyValue1 + Item.GetAddEffect(PropertyType.Property_Type_CrazyTime);
					Controller.instace.Crazying(protectTime, info.m_properyValue2);
				}
			}
			else 
			{
				// With no crazy items left, the purchase dialog opens and the method returns, so
				// UpdateSkill is skipped.
				BuyCrazy();
				return ;
			}
		}
		
		if(gameObject.activeSelf)
			UpdateSkill();
	}
	
	/// <summary>
	/// 暂停
	/// </summary>
	void OnPause(GameObject obj)
	{
		if(m_btnPause == obj)
		{
			OnReturn();
		}
		
	}
	
	void OnReturn()
	{
		// The dialog appears only if PauseGame succeeded; its exit button quits to player select
		// and its continue button starts the resume countdown.
		if(PauseGame())
		{
			UIMessageBox.instance.ShowMessageBoxOKCancel(Localization.Get("gamepause"), "text_exit", "text_continue1", OnQuitDelegate, OnBackDelegate);
		}
	}
	
	/// <summary>
	/// Stops forward movement and pauses GameAttribute. Once the character is dead it does nothing
	/// and returns false, so callers skip the pause UI.
	/// </summary>
	public bool PauseGame()
	{
		if(Controller.instace.isDead){
			return false;
		}
		SoundManager.instance.PlayingSound("back");
		PlayerForward.instance.StopMove();
		GameAttribute.gameAttribute.Pause(true);
		return true;
	}
	
	/// <summary>
	/// 继续游戏
	/// </summary>
	void OnBackDelegate()
	{
		ShowResume(true);
	}
	
	/// <summary>
	/// 退出
	/// </summary>
	void OnQuitDelegate()
	{
		// Resumes PlayerForward before switching to the UIPlayerSelect scene, then flags the
		// return in PlayerData.m_isBack.
		PlayerForward.instance.Resume();
		Globe.LoadLevel("UIPlayerSelect");
		PlayerData.m_isBack = true;
	}
	
	/// <summary>
	/// Copies the stored magnet, shield and double-coin counts into the three skill labels; call it
	/// after any change to those counts.
	/// </summary>
	public void UpdateSkill()
	{
		ItemSaveData nItemInfo = PlayerData.m_itemListInfo[(int)ItemType.Item_Type_Magnet];
		
		/// 吸铁石
		SetMagnetNum(nItemInfo.num);
		
		nItemInfo = PlayerData.m_itemListInfo[(int)ItemType.Item_Type_Shield];
		
		/// 保护盾
		SetSheildNum(nItemInfo.num);
		
		nItemInfo = PlayerData.m_itemListInfo[(int)ItemType.Item_Type_Double];
		
		/// 双倍金币
		SetDoubleCoinsNum(nItemInfo.num);
		
	}
	
	/// <summary>
	/// Plays a sound, then starts a flight with the fly item's level parameters, consumes one
	/// stored fly item and hides the button. With no stored fly item, only the sound plays.
	/// </summary>
	void OnStartItem(GameObject obj)
	{
		if(m_startItem == obj)
		{
			SoundManager.instance.PlayingSound("use");
			ItemSaveData nItemInfo = PlayerData.m_itemListInfo[(int)ItemType.Item_Type_Fly];
			ItemInfo info = ItemData.GetItemInfoByTypeAndLv(ItemType.Item_Type_Fly,nItemInfo.level);
			
			if(nItemInfo.num <= 0)
				return ;
			
			if(info != null)
			{
				Controller.instace.Flying(info.m_properyValue1, info.m_properyValue2);
			}

			PlayerData.SetItemNum(ItemType.Item_Type_Fly,(nItemInfo.num - 1));
			
			m_startItem.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// 购买疯狂模式
	/// </summary>
	void BuyCrazy()
	{
		// Skipped during the guide. Otherwise the game is paused first, then the purchase dialog
		// gets two callbacks. GameCoolDown always starts the resume countdown; PayCrazyRMBCallBack
		// does so only on success.
		if(!GameAttribute.gameAttribute.isNewGuideLines)
		{
			PauseGame();
			UIPlayManage.instance.ShowBuyCrazyUI(true,PayCrazyRMBCallBack,GameCoolDown);
		}
	}
	
	/// <summary>
	/// 购买疯狂模式回调
	/// </summary>
	public bool PayCrazyRMBCallBack(string str)
	{
		Debug.Log(str);
		// Only the string "4" is treated as success. The countdown starts and five items are added
		// to the stored crazy count, so 0 becomes 5, and the label and save are updated. Any other
		// string returns false and changes nothing here.
		if(str == "4")
		{
			ShowResume(true);
			m_useCrazyNum = PlayerData.GetItemNum(ItemType.Item_Type_Crazy);
			m_useCrazyNum = m_useCrazyNum + 5;
			m_txtCrazyNum.text = string.Format("×{0}", m_useCrazyNum);
			PlayerData.SetItemNum(ItemType.Item_Type_Crazy, m_useCrazyNum);
			return true;
		}
		return false;
	}
	
	public bool GameCoolDown(string str)
	{
		// Logs the string, starts the resume countdown, and always returns true.
		Debug.Log(str);
        ShowResume(true);
        return true;
	}
	
	public void PlayCoinAddEffect()
	{
		// Rewinds the coin icon's scale tween before enabling it, so each call replays it from the
		// start.
		m_coinIcon.GetComponent<TweenScale>().ResetToBeginning();
		m_coinIcon.GetComponent<TweenScale>().enabled = true;
	}
	
	/// <summary>
	/// Passing true shows the WaitResume panel and starts its timer without resuming. Passing false
	/// hides the panel and resumes both PlayerForward and GameAttribute.
	/// </summary>
	public void ShowResume(bool isShow)
	{
		m_waitResume.SetActive(isShow);
		
		if(isShow)
		{
			m_waitResume.GetComponent<WaitResume>().StartTime();
		}
		else
		{
			PlayerForward.instance.Resume();
			GameAttribute.gameAttribute.Resume();
		}
	}
	
	/// <summary>
	/// Sending the app to background follows the pause-button path, dialog included.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
	    if(pauseStatus)
		{
			OnReturn();
		} 
	}
}
