/*
 * Runs the in-game screen panels through one shared instance that is kept across scene loads. Each
 * Show method turns one panel on and most of the others off. ShowReuslt also settles the run: it
 * updates the best score, adds the run's coins and refreshes missions and achievements. Panels
 * opened through AddUIOpen are pushed onto a back stack, and Escape pops that stack from the top.
 * The music mute follows PlayerData.music_on every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPlayManage : MonoBehaviour
{
	/// <summary>
	/// Shared instance; whichever component runs Awake last holds it.
	/// </summary>
	public static UIPlayManage instance = null;
	

	public GameObject m_bgMusic;
	public GameObject m_play;
	public GameObject m_result;
	public GameObject m_relive;
	public OpenTBox m_openTBox = null;
	public UILevelup m_LevelupUI = null;
	public UIDiamondShop m_diamondShop = null;
	public ItemShop m_itemShop = null;
	public UIItemLvUp m_itemlvup = null;
	public BuyCrazyUI m_buyCrazyUI = null;
	public ShareUI m_shareUI = null;
	public UpgradeShow m_upgrade = null;

	/// <summary>
	/// Back stack of opened panels, newest last. Only RemoveUIOpen takes entries out, so a panel
	/// hidden some other way stays listed until the stack is popped past it.
	/// </summary>
	private List<UIOpenData> m_UIDataList = new List<UIOpenData>();

	void Awake()
	{
		instance = this;	//必须在start前赋值实例，否则会报错：因为onStart开始前，几个button已经执行onStart代码。
		// Passing the component keeps its whole GameObject alive across scene loads, so the panel
		// references stay valid after a level change.
		DontDestroyOnLoad(this);
	}

	// Use this for initialization
	void Start ()
	{
		PlayBgMusic();
		ShowPlay(true);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Polled every frame, so a change to the music setting takes effect with no notification.
		if(PlayerData.music_on == true){
			m_bgMusic.GetComponent<AudioSource>().mute = false;
		}else{
			m_bgMusic.GetComponent<AudioSource>().mute = true;
		}
		if(Input.GetKeyUp(KeyCode.Escape)){
			// Escape does nothing while Controller.instace.isDead is true, so the back stack is
			// left intact during that state.
			if(Controller.instace.isDead){
				return;
			}
			RemoveUIOpen();
		}
	}

	public void UpdateAsset()
	{
		m_itemShop.UpdateAsset();
	}

	public void PlayBgMusic()
	{
		m_bgMusic.GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Only showing pushes m_play onto the back stack; hiding does not pop it. The diamond shop,
	/// item shop, item level-up and upgrade panels are left as they are.
	/// </summary>
	public void ShowPlay(bool isShow)
	{
		if(isShow){
			AddUIOpen(m_play);
		}
		m_play.SetActive(isShow);
		m_result.SetActive(false);
		m_relive.SetActive(false);
		m_shareUI.gameObject.SetActive(false);
		m_openTBox.gameObject.SetActive(false);
		m_LevelupUI.gameObject.SetActive(false);
		m_buyCrazyUI.gameObject.SetActive(false);
	}

	public void ShowShareUI(bool isShow)
	{
		m_play.SetActive(false);
		m_result.SetActive(false);
		m_relive.SetActive(false);
		m_openTBox.gameObject.SetActive(false);
		m_shareUI.gameObject.SetActive(isShow);
		m_buyCrazyUI.gameObject.SetActive(false);
		m_LevelupUI.gameObject.SetActive(false);
	}

	public void ShowReuslt(bool isShow)
	{
		m_play.SetActive(false);
		UIResult resultUI = m_result.GetComponent<UIResult>();
		m_result.SetActive(isShow);
		m_relive.SetActive(false);
		m_openTBox.gameObject.SetActive(false);
		m_LevelupUI.gameObject.SetActive(false);
		m_buyCrazyUI.gameObject.SetActive(false);
		if(isShow){
			// Truncated, not rounded: if AllAdd gives 1234.7 and historyHigh is 1000, the new high
			// is 1234.
			int score = (int)(GameAttribute.gameAttribute.m_scoreAdd.AllAdd());
			if(score > PlayerData.historyHigh){
				PlayerData.historyHigh = score;
			}

			// Coins are added on every call with isShow true, so showing the result twice for one
			// run credits them twice.
			PlayerData.coins += (int)(GameAttribute.gameAttribute.m_coinAdd.AllAdd());

			resultUI.SetResult(PlayerData.historyHigh, (int)GameAttribute.gameAttribute.distance, 
			                      GameAttribute.gameAttribute.m_coinAdd, GameAttribute.gameAttribute.m_scoreAdd);

			MissionManage.UpdateTask();
			AchiveManage.UpdateState();
		}
	}

	/// <summary>
	/// The callbacks are stored before activation. Passing the null defaults clears any callbacks
	/// left from an earlier call.
	/// </summary>
	public void ShowBuyCrazyUI(bool isShow, Recharge.RechargeCallback rechargeCallback = null
	                           , Recharge.RechargeCallback failedCallback = null)
	{
		m_buyCrazyUI.m_rechargeCallback = rechargeCallback;
		m_buyCrazyUI.m_failedCallback = failedCallback;
		m_buyCrazyUI.gameObject.SetActive(isShow);
	}

	public void ShowLevelupUI(bool isShow)
	{
		m_play.SetActive(false);
		m_result.SetActive(false);
		m_relive.SetActive(false);
		m_openTBox.gameObject.SetActive(false);
		m_buyCrazyUI.gameObject.SetActive(false);
		m_LevelupUI.gameObject.SetActive(isShow);
	}

	public void ShowRelive(bool isShow)
	{
		m_play.SetActive(false);
		m_relive.SetActive(isShow);
		UIRelive reliveUI = m_relive.GetComponent<UIRelive>();
		reliveUI.SetUseActorDisplay();
			SetCoins(PlayerData.coins);
			SetDiamond(PlayerData.diamond);
		m_result.SetActive(false);
		m_openTBox.gameObject.SetActive(false);
		m_LevelupUI.gameObject.SetActive(false);
		m_buyCrazyUI.gameObject.SetActive(false);

		// Only a flag is set here; nothing in this class clears it on the relive path.
		GameAttribute.gameAttribute.pause = true;
	}
	
	public void ShowOpenTBox(bool isShow)
	{
		m_play.SetActive(false);
		m_result.SetActive(false);
		m_relive.SetActive(false);
		m_openTBox.gameObject.SetActive(isShow);
		m_buyCrazyUI.gameObject.SetActive(false);
	}

	public void ShowDiamondShop(bool isShow)
	{
		if(isShow){
			AddUIOpen(m_diamondShop.gameObject);
		}
		m_diamondShop.gameObject.SetActive(isShow);
	}

	/// <summary>
	/// Showing stops the player and pauses the game. Hiding only brings back m_play and does not
	/// resume.
	/// </summary>
	public void ShowItemShop(bool isShow)
	{
		if(isShow){
			AddUIOpen(m_itemShop.gameObject);
			m_play.SetActive(false);
			m_result.SetActive(false);
			m_relive.SetActive(false);
			PlayerForward.instance.StopMove();
			GameAttribute.gameAttribute.Pause(isShow);
		}else{
			m_play.SetActive(true);
		}


		m_itemShop.gameObject.SetActive(isShow);
	}
	
	public void UpdateItem()
	{
		m_itemShop.GetComponent<ItemShop>().InitItem();
	}

	public void SetCoins(int coins)
	{
		m_relive.GetComponent<UIRelive>().SetReliveCoins(coins);
	}
	
	public void SetDiamond(int diamond)
	{
		m_relive.GetComponent<UIRelive>().SetReliveDiamond(diamond);
	}

	/// <summary>
	/// itemType is read as an ItemType when isItem is true, otherwise as a PetType.
	/// </summary>
	public void ShowItemLvUp(bool isShow, bool isItem = true, int itemType = 0)
	{
		m_itemlvup.gameObject.SetActive(isShow);
		if(isShow){
			AddUIOpen(m_itemlvup.gameObject);
			if(isItem){
				m_itemlvup.SetItem((ItemType)itemType);
			}else{
				m_itemlvup.SetPet((PetType)itemType);
			}
		}
	}

	private void OnBackDelegate()
	{
		PlayerForward.instance.Resume();
		GameAttribute.gameAttribute.Resume();
	}
	
	private void OnQuitDelegate()
	{
		PlayerForward.instance.Resume();
		Globe.LoadLevel("UIPlayerSelect");
	}

	/// <summary>
	/// index picks what fills the panel: 0 actor, 1 item, 2 pet. Any other value, such as the
	/// default -1, shows the panel unfilled.
	/// </summary>
	public void ShowUpgrade(bool isShow, int index = -1, int type = 0, int level = 0, bool isFull = false)
	{
		m_upgrade.gameObject.SetActive(isShow);

		if(isShow){
			if(index == 0){
				m_upgrade.SetActor((ActorType)type, level, isFull);
			}

			if(index == 1){
				m_upgrade.SetItem((ItemType)type, level, isFull);
			}

			if(index == 2){
				m_upgrade.SetSprite((PetType)type, level, isFull);
			}
		}
	}

	/// <summary>
	/// Only the code "5" is recognised: it adds 55 diamonds and refreshes the item shop's asset
	/// display. Any other string returns false and changes nothing.
	/// </summary>
	public bool PayRMBCallback(string str)
	{
		if(str == "5"){
			PlayerData.diamond += 55;
			UpdateAsset();
			return true;
		}
		return false;
	}

	void delaycallbuydiamond()
	{
		diamondpanel.Pay5MB (false);
	}

	public void AddUIOpen(GameObject uiObj)
	{
		UIOpenData uiData = new UIOpenData();
		uiData.m_uiObj = uiObj;
		m_UIDataList.Add(uiData);
	}

	/// <summary>
	/// Pops from the top, discarding already-inactive panels without a message until one active
	/// panel gets OnReturn and is removed. With [play, itemShop hidden, diamondShop shown], the
	/// diamond shop gets OnReturn and [play, itemShop] remains. The next Escape drops itemShop and
	/// sends OnReturn to play. An empty list does nothing.
	/// </summary>
	public void RemoveUIOpen()
	{
		int num = m_UIDataList.Count;
		while(num > 0){
			GameObject uiObj = m_UIDataList[num-1].m_uiObj;
			if(uiObj.activeSelf == true){
				// DontRequireReceiver lets panels without an OnReturn handler be popped without an
				// error.
				uiObj.SendMessage("OnReturn", SendMessageOptions.DontRequireReceiver);
				m_UIDataList.RemoveAt(num-1);
				return;
			}
			m_UIDataList.RemoveAt(num-1);
			num = m_UIDataList.Count;
		}
	}
}
