/*
 * Drives the menu scene as a singleton that lives across scene loads. It switches which menu
 * panels are active, keeps a back-stack of opened panels that the Escape key pops, plays the
 * start-game role and camera effect, and refreshes the coin and diamond labels. Most show methods
 * push their panel with AddUIOpen, call ClearAllUI to hide the main panels, then activate the
 * panel they want. GameStartEffct sets a countdown that Update runs down each frame until
 * GameScene loads. The static payment helpers change PlayerData and refresh the asset labels on
 * this instance and on UIPlayManage when either exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManage : MonoBehaviour {
	#region delegate
	public delegate void VoidDelegate();
	VoidDelegate[] m_backDelegate;
	#endregion
	//mailbox
	public ViewMail mail_viewer;
	//View Properties
	#region prefabs
	public GameObject m_Welcome;
	//GUI
	public GameObject m_PlayerAssets;
	public GameObject m_PlayerDress;
	public GameObject m_SelectDress;
	public GameObject m_SelectPlayer;
	public GameObject m_rank;
	public GameObject m_mail;

	public GameObject m_PlayerList;
	public GameObject m_Task;
	public GameObject m_Shop;
	public GameObject m_setting;
	public GameObject m_activity;
	public GameObject m_levelUp;
	public GameObject m_DiamondShop;
	public GameObject m_cdkey;
	public GameObject m_loginGift;
	public GameObject m_itemLvUp;
	public GameObject m_waiting;
	public GameObject m_luckGame;
	public GameObject m_startShop;
	public GameObject m_upgrade;
	public GameObject m_bigGift;

	public GameObject m_txtCoins;
	public GameObject m_txtDiamond;
	public GameObject m_btnAddCoins;
	public GameObject m_btnAddDiamonds;
	public GameObject m_uiParticle1;
	public GameObject m_uiParticle2;

	public GameObject m_pet;
	//CameraPrefab
	public GameObject m_actorSound;
	public BuyTryOnEquipUI m_buyTryOnEquipUI;
	public GameObject m_player;
	public GameObject m_mainCam;
	public GameObject m_selectCamera;
	public GameObject m_room;
	public ShareUI m_shareUI;
	public List<GameObject> m_roleModel;
	public GameObject m_platefrom;
	public GameObject m_bgMusic;

	#endregion

	#region UIDataList
	/// <summary>
	/// Back-stack of opened panels in the order they opened. AddUIOpen only appends and
	/// RemoveUIOpen only removes from the end, and the same panel can appear more than once.
	/// </summary>
	public List<UIOpenData> m_UIDataList = new List<UIOpenData>();
	#endregion
	/// <summary>
	/// Seconds left in the start-game effect. It is above zero only after GameStartEffct sets it to
	/// 2.2, and Update counts it down.
	/// </summary>
	float m_effectTime;
	/// <summary>
	/// Holds one renderer array for each of the first four role models, added in Start in
	/// m_roleModel order so SetPlayerOpacity can index it by role.
	/// </summary>
	[HideInInspector]
	public List<SkinnedMeshRenderer[]> m_renderList = new List<SkinnedMeshRenderer[]>();
	/// <summary>
	/// Set false by UpdateAchive once every achievement is collected; Update then keeps
	/// m_uiParticle2 hidden.
	/// </summary>
	bool m_isGetAchiveItem = true;
	//Properties Assciated with View
	static public UIManage instance = null;
	void Awake()
	{
		instance = this;

		// The object persists through scene loads, including the load of GameScene at the end of
		// the start effect.
		DontDestroyOnLoad (this);
		// The room animator stays frozen until Update reaches the start of the effect and plays
		// the opening clip.
		m_room.GetComponent<Animator> ().speed = 0;
	}
	void Start(){
        // Network failures are routed to OnNetworkError, which shows a message and hides the
        // waiting panel.
        NetworkManger.on_network_error = OnNetworkError;
		// Needs at least four entries in m_roleModel, or the index throws here.
		for (int i = 0; i < 4; i++) {
			m_renderList.Add(m_roleModel[i].transform.GetComponentsInChildren<SkinnedMeshRenderer>()); 
		}
		PlayerData.m_actorListInfo.InitEquip ();
		UIEventListener.Get (m_btnAddCoins).onClick = OnShowDiamond;
		UIEventListener.Get (m_btnAddDiamonds).onClick = OnShowDiamond;

		m_buyTryOnEquipUI.gameObject.SetActive (false);
		m_shareUI.gameObject.SetActive (false);
		m_uiParticle1.SetActive (false);
		m_uiParticle2.SetActive (false);

		// A return to the menu goes straight to role selection. Integer Random.Range excludes its
		// upper bound, so test is 1 to 9, and 6 to 9 show the big gift: four chances in nine.
		if (PlayerData.m_isBack) {
			int test = Random.Range(1,10);
			ShowSelectPlayer();
			if(test>5)
			{
				ShowBigGift ( true);
			}
		}
		else {
			ShowWelcome();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Audio settings are reapplied every frame, so changes in PlayerData take effect without
		// any callback.
		if(PlayerData.music_on)
		{
			m_bgMusic.GetComponent<AudioSource>().mute = false;
		}
		else
		{
			m_bgMusic.GetComponent<AudioSource>().mute = true;
		}
		m_bgMusic.GetComponent<AudioSource>().volume = PlayerData.music_volumn;
		m_actorSound.GetComponent<AudioSource>().volume = PlayerData.audio_volumn;
		// Escape closes the topmost active panel on the back-stack through RemoveUIOpen.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			SoundManager.instance.PlayingSound("back");
			RemoveUIOpen();
		}
		if(m_effectTime>0)
		{
			m_effectTime-=Time.deltaTime;
			int actorIndex = (int)PlayerData.m_selectActor;
			var role = m_roleModel[actorIndex];
			var tmpPos = role.transform.localPosition;
			// Lerp with Time.deltaTime as t moves the role a fraction of the remaining gap toward
			// y 5 each frame, an ease-out; at 60 fps that is about 1/60 of the gap per frame.
			tmpPos.y = Mathf.Lerp(tmpPos.y,5,Time.deltaTime);
			role.transform.localPosition = tmpPos;
			// The camera moves only in the last 1.8 seconds, after the first 0.4 seconds of the
			// 2.2-second effect.
			if(m_effectTime<1.8f)
			{
				var pos = m_mainCam.transform.localPosition;
				var rot = m_mainCam.transform.localRotation;
				pos.x = Mathf.Lerp(pos.x,-1.05f,Time.deltaTime);
				pos.y = Mathf.Lerp(pos.y,1.78f,0.5f*Time.deltaTime);
				pos.z = Mathf.Lerp(pos.z,5.96f,1.2f*Time.deltaTime);
				// Only the x component of the rotation is eased toward the identity's x of zero;
				// the other components stay as they are.
				rot.x = Mathf.Lerp(rot.x, Quaternion.Euler(0, 0, 0).x, 0.5f * Time.deltaTime);
				m_mainCam.GetComponent<Bloom>().bloomThreshhold = Mathf.Lerp(m_mainCam.GetComponent<Bloom>().bloomThreshhold,0,1.5f*Time.deltaTime);
				m_mainCam.transform.localPosition = pos;
				m_mainCam.transform.localRotation = rot;
			}
			// True while the timer is still above 2.1, the first tenth of a second of the effect,
			// so Play is called on each frame in that window.
			if(Mathf.Abs(m_effectTime-2.2f)<0.1)
			{
				m_room.GetComponent<Animator>().speed = 1;
				m_room.GetComponent<Animator>().Play("ani_xrfj_open");
			}
			// Once the timer reaches zero the scene loads, and the outer check stops this block
			// from running again.
			if(m_effectTime<=0)
			{
				Globe.LoadLevel("GameScene");
			}
		}
		// Both menu particle effects hide while any of these overlay panels is up. Otherwise the
		// first one shows and the second follows m_isGetAchiveItem.
		if (m_shareUI.gameObject.activeSelf || m_bigGift.activeSelf || m_DiamondShop.activeSelf || m_levelUp.activeSelf
			|| m_startShop.activeSelf) {
			m_uiParticle1.SetActive (false);
			m_uiParticle2.SetActive (false);
		} else {
			m_uiParticle1.SetActive (true);
			if(m_isGetAchiveItem)
			{			
				m_uiParticle2.SetActive(true);
			}
			else{
				m_uiParticle2.SetActive(false);
			}
		}
	}
	public void OnNetworkError()
	{
		UIMessageBox.instance.ShowMessageOK (Localization.Get("networkout"), null);
		UIManage.instance.ShowWaiting (false);
	}
	//点击游戏需要处理的UI信息
	public void GameStartEffct()
	{
		ClearAllUI ();
		// ClearAllUI turns the asset bar on, so it is hidden again right after.
		ShowPlayerAsset (false);
		SoundManager.instance.PlayingSound("out");
		// The 2.2 start value matches the checks in Update at 2.2 and 1.8.
		m_effectTime = 2.2f;
		int actorIndex = (int)PlayerData.m_selectActor;
		// The selected actor cast to int is the index into m_roleModel, the same index Update
		// moves.
		m_roleModel[actorIndex].GetComponent<Animator>().Play("Jump");
		m_platefrom.SetActive (false);
	}
	//Update Function
	public void UpdateActor()
	{
		m_SelectPlayer.GetComponent<UISelectPlayer> ().UpdateSelActorInfo ();
		m_PlayerList.GetComponent<UIPlayerList> ().UpdateActor ();
		
		AchiveManage.UpdateState ();
	}
	public void QuitTip()
	{
		UIMessageBox.instance.ShowMessageBoxOKCancel (Localization.Get("gamequit"), "text_exit","text_continue1",QuitGame,null);
	} 
	public void PlayBgMusic()
	{
		m_bgMusic.GetComponent<AudioSource>().Play();
	}
	public void QuitGame()
	{
		Debug.Log("Quit Game");
		Application.Quit();
	}
	public void ShowWelcome ()
	{
		m_selectCamera.transform.localPosition = new Vector3 (0, 3.7f, 4.8f);
		AddUIOpen (m_Welcome);
		PlayerData.m_isBack = false;
		if(PlayerData.m_actorListInfo!=null)
		{
			PlayerData.m_actorListInfo.InitEquip();
		}
		// ClearAllUI shows the asset bar and hides the welcome panel, so both are set again after
		// it.
		ClearAllUI();
		m_PlayerAssets.SetActive (false);
		m_Welcome.SetActive(true);
		// The login gift is pushed after the welcome panel, so Escape reaches it first.
		if (PlayerData.IsLoginGiftShow ()) {
			ShowLoginGift (true);
		}
		m_player.SetActive (true);
		m_pet.SetActive (true);
	}
	public void UpdateMailPot()
	{
		m_Welcome.GetComponent<WelEvent>().UpdateMailPot();
	}
	
	public void ViewMail(Mailinstance mi)
	{
		mail_viewer.gameObject.SetActive(true);
		mail_viewer.Show(mi);
	}
		
	public void ShowMailbox(bool isShow)
	{
		// Without a connection nothing opens and a message shows. Hiding through this method
		// leaves the back-stack untouched.
		if(NetworkManger.CheckNetworkconnection())
		{
			if(m_mail!=null)
			{
				m_mail.SetActive(isShow);
				if(isShow)
				{
					AddUIOpen(m_mail);
				}
			}
		}
		else
		{
			UIMessageBox.instance.ShowMessageOK(Localization.Get("network"),null);
		}
	}
	public void ShowPlayerAsset(bool isShow)
	{
		// The labels are refreshed only when the bar is shown.
		if (isShow) {
			m_txtCoins.GetComponent<UILabel>().text = string.Format ("{0}", PlayerData.coins);
			m_txtDiamond.GetComponent<UILabel>().text = string.Format ("{0}", PlayerData.diamond);
		}
		m_PlayerAssets.SetActive (isShow);
	}

	public void ShowSelectPlayer ()
	{
		AddUIOpen (m_SelectPlayer);
		// Replaces the pet model under m_pet before the panels are switched.
		AddPet (PlayerData.GetCurUsePet ());
		ShowPlayerAsset (true);
		m_selectCamera.transform.localPosition = new Vector3 (0, 3, 5.2f);
		ClearAllUI();
		m_SelectPlayer.SetActive(true);
		//just active player list once time
		if(m_PlayerList.activeSelf==false)
		{
			// ClearAllUI has just deactivated the list, so this branch runs on every call and
			// SetActorDisplay refreshes the list each time.
			m_PlayerList.SetActive(true);
			m_PlayerList.GetComponent<UIPlayerList>().SetActorDisplay();
		}
		m_player.SetActive(true);
		m_pet.SetActive(true);
		UpdateAchive ();
	}
	
	public void ShowSelectDress ()
	{
		AddUIOpen (m_SelectDress);
		ClearAllUI();
		m_SelectDress.SetActive(true);
		m_SelectDress.GetComponent<UISelectDress>().SelectDress(UISelectDress.DressType.DressCloths);
		//just active player list once time
		if(m_PlayerList.activeSelf==false)
		{
			m_PlayerList.SetActive(true);
			m_PlayerList.GetComponent<UIPlayerList>().SetActorDisplay();
		}
		m_player.SetActive(true);
		m_pet.SetActive(true);
	}

	public void ShowDress ()
	{
		AddUIOpen (m_PlayerDress);
		ClearAllUI();
		m_PlayerDress.SetActive(true);
		//just active player list once time
		if(m_PlayerList.activeSelf==false)
		{
			m_PlayerList.SetActive(true);
			m_PlayerList.GetComponent<UIPlayerList>().SetActorDisplay();
		}
		m_player.SetActive(true);
		m_pet.SetActive(true);
	}

	public void ShowItem ()
	{
		AddUIOpen (m_Shop);
		ClearAllUI();
		m_Shop.SetActive(true);
		m_Shop.GetComponent<UIShop> ().ShowItem ();
		m_pet.SetActive(true);
	}

	public void ShowTask ()
	{
		AddUIOpen (m_Task);
		ClearAllUI();
		m_Task.SetActive(true);
		m_Task.GetComponent<UITask> ().ShowTask ();
		m_pet.SetActive(true);
	}

	public void ShowAchive ()
	{
		AddUIOpen (m_Task);
		ClearAllUI();
		m_Task.SetActive(true);
		// Unlike ShowTask, this leaves the pet hidden after ClearAllUI.
		m_Task.GetComponent<UITask> ().ShowAchive ();
	}

	public void ShowTreasure ()
	{
		AddUIOpen (m_Task);
		ClearAllUI();
		m_Task.SetActive(true);
		m_Task.GetComponent<UITask> ().ShowTreasure ();
	}

	public void ShowSelectSprite()
	{
		AddUIOpen (m_Shop);
		ClearAllUI ();
		m_Shop.SetActive (true);
		m_Shop.GetComponent<UIShop> ().ShowSprite ();
	}
	
	public void ShowShop()
	{
		AddUIOpen (m_Shop);
		ClearAllUI ();
		m_Shop.SetActive (true);
	}	

	public void ShowPkGame()
	{
		// The rank views are not pushed on the back-stack, so RemoveUIOpen does not close them.
		ClearAllUI ();
		m_rank.SetActive (true);
		m_rank.GetComponent<UIRank> ().ShowPkGame ();
	}
	
	public void ShowEditInfo()
	{
		ClearAllUI ();
		m_rank.SetActive (true);
		m_rank.GetComponent<UIRank> ().ShowEditInfo ();
	}
	
	public void ShowRegister()
	{
		ClearAllUI ();
		m_rank.SetActive (true);
		m_rank.GetComponent<UIRank> ().ShowRegister ();
	}
	
	public void ShowRankInfo()
	{
		ClearAllUI ();
		m_rank.SetActive (true);
		m_rank.GetComponent<UIRank> ().ShowRankInfo ();
	}

	public void ShowSettings()
	{
		// No ClearAllUI here, so settings opens on top of the current view.
		AddUIOpen (m_setting);
		m_setting.SetActive (true);
	}

	public void ShowActivity(bool isShow)
	{
		m_activity.SetActive (isShow);
	}

	public void ShowLevelUp(bool isShow)
	{
		// The panel is pushed even when isShow is false; RemoveUIOpen discards inactive entries
		// when it reaches them.
		AddUIOpen (m_levelUp);
		m_levelUp.SetActive (isShow);
		m_levelUp.GetComponent<UILevelup> ().SetActor (PlayerData.m_selectActor);
	}
	public void ShowDiamondShop(bool isShow)
	{
		if (isShow) {
			AddUIOpen (m_DiamondShop);
		}
		m_DiamondShop.SetActive (isShow);
	}
	public void ShowCDKey(bool isShow)
	{
		if (isShow) {
			AddUIOpen (m_cdkey);
		}
		m_cdkey.SetActive(isShow);
	}
	public void ShowLoginGift(bool isShow)
	{
		if (isShow) {
			AddUIOpen (m_loginGift);
		}
		m_loginGift.SetActive(isShow);		
	}
	public void ShowLuckGame(bool isShow)
	{
		if (isShow) {
			AddUIOpen (m_luckGame);
			m_PlayerAssets.SetActive (true);
		}
		m_luckGame.SetActive (isShow);
	}
	public void ShowWaiting(bool isShow)
	{
		m_waiting.SetActive (isShow);		
	}
	/// <summary>
	/// index sets how type is read: 0 as ActorType, 1 as ItemType, 2 as PetType. The default of -1,
	/// or any other value, only toggles the panel.
	/// </summary>
	public void ShowUpgrade(bool isShow,int index =-1, int type = 0,int level = 0,bool isFull = false)
	{
		m_upgrade.SetActive (isShow);
		if (isShow) {
			if (index == 0) {
				m_upgrade.GetComponent<UpgradeShow>().SetActor((ActorType)type,level,isFull);
			}
			if(index == 1)
			{
				m_upgrade.GetComponent<UpgradeShow>().SetItem((ItemType)type,level,isFull);
			}
			if( index == 2)
			{
				m_upgrade.GetComponent<UpgradeShow>().SetSprite((PetType)type,level,isFull);
			}
		}
	}
	public void ShowItemLvUp(bool isShow,bool isItem = true,int itemType = 0)
	{
		m_itemLvUp.SetActive (isShow);
		if (isShow) {
			AddUIOpen (m_itemLvUp);
			// isItem picks whether itemType is read as an ItemType or as a PetType.
			if(isItem)
			{
				m_itemLvUp.GetComponent<UIItemLvUp>().SetItem ((ItemType)itemType);
			}
			else
			{
				m_itemLvUp.GetComponent<UIItemLvUp>().SetPet((PetType)itemType);
			}
		}
	}
	public void ShowStartShop(bool isShow)
	{
		if (isShow) {
			AddUIOpen (m_startShop);
		}
		m_startShop.SetActive (isShow);
	}
	public void ShowBigGift(bool isShow)
	{
		m_bigGift.SetActive (isShow);
	}
	/// <summary>
	/// Hides the main panels, the role and the pet, but turns the asset bar on. Overlays such as
	/// the diamond shop, login gift, mail and waiting panels are left as they are, so callers
	/// activate their panel after this call.
	/// </summary>
	private void ClearAllUI()
	{
		ShowPlayerAsset (true);
		m_Welcome.SetActive (false);
		m_Shop.SetActive (false);
		m_PlayerDress.SetActive (false);
		m_SelectDress.SetActive (false);
		m_SelectPlayer.SetActive (false);
		m_PlayerList.SetActive (false);
		m_Task.SetActive (false);
		m_pet.SetActive(false);
		m_player.SetActive (false);
		m_rank.SetActive (false);
		m_setting.SetActive (false);
		m_activity.SetActive(false);
		m_levelUp.SetActive (false);
	}

	/// <summary>
	/// Both top-bar buttons share this handler. The diamond button opens the diamond shop, and the
	/// coin button opens the coin-exchange prompt through Pay15MB.
	/// </summary>
	public void OnShowDiamond(GameObject obj)
	{
		if (obj == m_btnAddDiamonds) {
			ShowDiamondShop (true);
		} else {
			Pay15MB (false);
		}
	}

	void delaycallbuydiamond()
	{
		diamondpanel.Pay5MB (false);
	}
	
	/// <summary>
	/// The balance is checked only when OK is pressed. With 25 diamonds, for example, 5 are left
	/// and 6000 coins are added. With fewer than 20, delaycallbuydiamond is invoked by name 0.1
	/// seconds later on each manager instance that exists.
	/// </summary>
	public static void Pay20DiamondFor6000coin()
	{
		{
			UIMessageBox.instance.ShowMessageBoxOKCancel (Localization.Get("coinconvert"),"text_ok","text_cancel",delegate() {
				if(PlayerData.diamond>=20)
				{
					PlayerData.diamond -=20;
					PlayerData.coins +=6000;
					if(instance)
					{
						instance.UpdateAssets();
					}
					if(UIPlayManage.instance)
					{
						UIPlayManage.instance.UpdateAsset();
					}
				}
				else
				{
					if(instance)
					{
						instance.Invoke("delaycallbuydiamond",0.1f);
					}
					if(UIPlayManage.instance)
					{
						UIPlayManage.instance.Invoke("delaycallbuydiamond",0.1f);
					}
				}
			},null);
		}
	}

	public static void Pay15MB(bool direct=false)
	{	
		Pay20DiamondFor6000coin ();
		return;
	}	

	static void pay15mb()
	{
		Recharge.instance.CallRecharge(8,PayDiamond15RMBCallBack,null);
	}
	/// <summary>
	/// Grants the item only when the result string is "8", the same code pay15mb passes to
	/// CallRecharge. It returns whether it granted and refreshes the asset labels on whichever
	/// managers exist.
	/// </summary>
	public static bool PayDiamond15RMBCallBack(string str)
	{
		if(str=="8")
		{
			ItemRecord itemSave = new ItemRecord(37,47000);
			ItemData.AddItemToSaves(itemSave);
			if(instance)
			{
				instance.UpdateAssets();
			}
			if(UIPlayManage.instance)
			{
				UIPlayManage.instance.UpdateAsset();
			}
			return true;
		}
		return false;
	}
	public void UpdateAssets()
	{
		m_txtCoins.GetComponent<UILabel> ().text = string.Format ("{0}", PlayerData.coins);
		m_txtDiamond.GetComponent<UILabel> ().text = string.Format ("{0}", PlayerData.diamond);
	}

	public void UpdateAchive()
	{
		// The achievement list is refreshed before the task panel redraws its state; the flag set
		// below drives m_uiParticle2 in Update.
		AchiveManage.UpdateList ();
		if (m_Task.GetComponent<UITask> ().m_Achive.activeSelf) {
			m_Task.GetComponent<UITask> ().UpdateAchvieState();
		}
		if (AchiveManage.GetAchiveAllGet ()) {
			m_isGetAchiveItem = false;
		} else {
			m_isGetAchiveItem = true;
		}
	}
	public void UpdateSprite()
	{
		m_Shop.GetComponent<UIShop> ().UpdateSprite ();
	}
	public void UpdateItem()
	{
		m_Shop.GetComponent<UIShop> ().UpdateItem ();
		m_startShop.GetComponent<StartShop> ().UpdateItem ();
	}

	public void AddPet(PetType pt)
	{
		// Only the level-1 model is used, and an unknown pet leaves the current model in place.
		var petinfo = PetData.GetPetInfoByTypeAndLv (pt, 1);
		if (petinfo != null) {
			var prefabs = Resources.Load<GameObject> (petinfo.m_model);
			if (m_pet.transform.childCount > 0) {
				var child = m_pet.transform.GetChild (0).gameObject;
				// Destruction is deferred to the end of the frame, so the child is detached first;
				// that way childCount and GetChild(0) no longer see it.
				child.transform.parent = null;
				GameObject.DestroyObject (child);
			}
			GameObject go = (GameObject)GameObject.Instantiate (prefabs, Vector3.zero, Quaternion.identity);
			go.transform.parent = m_pet.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
		}
	}

	public void RemovePet()
	{
		if (m_pet.transform.childCount > 0) {
			var child = m_pet.transform.GetChild(0).gameObject;
			child.transform.parent = null;
			GameObject.DestroyObject(child);
		}
	}

	public void SetPlayerOpacity(int roleIndex,float alpha)
	{
		// Reading material gives each renderer its own material instance, so the alpha change
		// affects only this model. roleIndex must be below the four entries filled in Start.
		for(int i=0;i<m_renderList[roleIndex].Length;i++)
		{
			Color color  = m_renderList[roleIndex][i].material.color;
			color.a = alpha;
			m_renderList[roleIndex][i].material.color = color;
		}
	}

	public bool GetIsChangeActor()
	{
		return m_PlayerList.GetComponent<UIPlayerList> ().GetIsChangeActor ();
	}

	public void PlayerActorSound(int roleIndex){
		var actorattri = ActorData.GetAttributeByTypeAndLv ((ActorType)roleIndex, 1);
		if(actorattri!=null)
		{
			// Integer Random.Range excludes the max, so index is below Count for a non-empty list.
			// An empty list yields 0, and the check below skips playback.
			int index = Random.Range(0,actorattri.m_soundList.Count);
			if(index < actorattri.m_soundList.Count)
			{
				string path = "Audio/"+
							  actorattri.m_soundList[index];
				AudioSource source = m_actorSound.GetComponent<AudioSource>(); 
				source.clip = (AudioClip)Resources.Load(path);//加载音效
				source.Play();
			}
		}
	
	}

	public void ResetAnimator()
	{
		// Started by name, so that stopping by name ends the wait of an earlier call.
		StopCoroutine ("WaitRoleAnimator");
		StartCoroutine ("WaitRoleAnimator");
	}

	public IEnumerator WaitRoleAnimator()
	{
		// Waits about 0.1 seconds, counted with smoothDeltaTime. It then restarts Idle from time
		// zero on every animator under the selected role.
		float time = 0.1f;
		while(time>=0)
		{
			time -=Time.smoothDeltaTime;
			yield return 0;
		}
		var actor = PlayerData.GetSelectActor ();
		var animators = m_roleModel [(int)actor.actorType].GetComponentsInChildren<Animator> ();
		for (int i=0;i<animators.Length;i++) {
			animators[i].Play("Idle",0,0);
		}
	}
	public bool PayRMBCallback(string str)
	{
		// Adds 55 diamonds only for the result string "5"; any other string changes nothing and
		// returns false.
		if(str=="5")
		{
			PlayerData.diamond +=55;
			UpdateAssets();
			return true;
		}
		return false;
	}

	public void AddUIOpen(GameObject uiObj)
	{
		// There is no duplicate check, so a panel shown twice is pushed twice.
		UIOpenData openData = new UIOpenData ();
		openData.m_uiObj = uiObj;
		m_UIDataList.Add (openData);
	}
	public void RemoveUIOpen()
	{
		// Walks down from the top. Inactive entries are discarded, and the first active one gets
		// OnReturn and is popped. If that entry is the waiting panel, the method returns and
		// leaves it in place, so Escape does nothing while waiting shows. For example, [Welcome,
		// Shop off, Settings on] sends OnReturn to Settings and leaves [Welcome, Shop]. Message
		// boxes push their own object, so Escape reaches their OnReturn.
		int index = m_UIDataList.Count;
		while (index > 0) {
			var uiObj = m_UIDataList[index-1].m_uiObj;
			if(uiObj.activeSelf)
			{
				if(uiObj == m_waiting)
				{
					return;
				}
				uiObj.SendMessage("OnReturn",SendMessageOptions.DontRequireReceiver);
				m_UIDataList.RemoveAt(index-1);
				break;
			}
			else
			{
				m_UIDataList.RemoveAt(index-1);	
			}
			index = m_UIDataList.Count;
		}
	}
}
