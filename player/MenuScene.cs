// The menu scene (UIPlayerSelect): its root objects and the scene data its screens need.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Scenes;

public static class MenuScene
{
	public static void Build()
	{
		// SoundManager first: UISettings plays a sound in its Awake.
		Scenes.Root("SoundManager", typeof(SoundManager), typeof(AudioSource));
		ActorSound voices = Scenes.Root("ActorSound", typeof(ActorSound)).GetComponent<ActorSound>();
		voices.sound_list = new List<ActorSound.ActorVoice>();
		for (int i = 0; i < 4; i++)
			voices.sound_list.Add(new ActorSound.ActorVoice { audioClip = new List<AudioClip> { new AudioClip { name = "voice" + i } } });
		Scenes.Root("Recharge", typeof(Recharge));
		GameObject uiRoot = Scenes.Root("UI Root");
		GameObject camera = Scenes.Child(uiRoot, "Camera");
		Scenes.Root("UIMessageBox", typeof(UIMessageBox)).GetComponent<UIMessageBox>().m_camera = camera;
		Scenes.Child(uiRoot, "UIJumpText", typeof(UIJumpText));	// under the UI root: it lasts as long as the scene
		UIManage ui = Scenes.Child(uiRoot, "UIManage", typeof(UIManage)).GetComponent<UIManage>();
		ui.m_actorSound = voices.m_audioSource.gameObject;	// the settings' sound volume reaches the voices
		Engine.SetListSize(ui, "m_roleModel", 4);
		for (int i = 0; i < 4; i++) {
			// each role: its body mesh (named as PlayerData.nudeModel) and its default outfit "yifu"
			Scenes.Child(ui.m_roleModel[i], PlayerData.nudeModel[i], typeof(SkinnedMeshRenderer));
			Scenes.Child(ui.m_roleModel[i], "yifu");
		}

		// The screens: the script each GameObject field carries, list sizes and inspector links.
		Add<TweenAlpha>(Add<WelEvent>(ui.m_Welcome).img_sky);
		Add<UIPlayerDress>(ui.m_PlayerDress);
		UISelectDress dress = Add<UISelectDress>(ui.m_SelectDress);
		dress.m_EquipPanelPref = Resources.Load<GameObject>("Prefabs/UI/EquipPanel");
		UISelectPlayer select = Add<UISelectPlayer>(ui.m_SelectPlayer);
		Add<UIWidget>(ui.m_SelectPlayer);	// its OnEnable/OnDisable fade the screen's widget
		Engine.SetListSize(select.m_hp, "m_heartIcon", 6);
		Hearts(select.m_hp.m_heartIcon);
		Add<UIPlayerList>(ui.m_PlayerList);
		Add<MailSystem>(ui.m_mail);
		UITask task = Add<UITask>(ui.m_Task);
		Engine.SetListSize(Add<TaskItem>(task.m_Task), "m_TaskList", MissionManage.TaskMaxNum);
		Add<AchiveItem>(task.m_Achive);
		Add<UIButton>(task.m_backItem).onClick.Add(new EventDelegate(task.ShowTreasure));	// the chest entry beside the lists
		Engine.SetListSize(Add<TreasureBox>(task.m_Treasure), "m_itemList", 5);
		UIShop shop = Add<UIShop>(ui.m_Shop);
		Add<UIItem>(shop.m_Item);
		Add<UISelectSprite>(shop.m_Sprite);
		UISettings settings = Add<UISettings>(ui.m_setting);
		Add<UISlider>(settings.m_sliderAudio).onChange.Add(new EventDelegate(settings.OnChangeAudioVolumn));
		Add<UISlider>(settings.m_sliderMusic).onChange.Add(new EventDelegate(settings.OnChangeMusicVolumn));
		Add<UIActivity>(ui.m_activity);
		Levelup(Add<UILevelup>(ui.m_levelUp));
		Add<UIDiamondShop>(ui.m_DiamondShop);
		Add<UICDKey>(ui.m_cdkey);
		Engine.SetListSize(Add<UIDayGfit>(ui.m_loginGift), "m_daygift", 6);
		UIItemLvUp itemLvUp = Add<UIItemLvUp>(ui.m_itemLvUp);
		Engine.SetListSize(itemLvUp.m_lvBefore, "m_stxtInfo", 3);
		Engine.SetListSize(itemLvUp.m_lvAfter, "m_stxtInfo", 3);
		Add<UILuckGame>(ui.m_luckGame);
		Add<StartShop>(ui.m_startShop);
		Upgrade(Add<UpgradeShow>(ui.m_upgrade));
		Add<BigGift>(ui.m_bigGift);
		UIRank rank = Add<UIRank>(ui.m_rank);
		Add<UIGameSelect>(rank.m_pkGame);
		Add<UIEditInfo>(rank.m_EditInfo);
		Add<UISignUp>(rank.m_Register);
		Add<Ranklist>(rank.m_RankInfo);

		// Hidden at start: the screens and dialogs (UIManage.Start shows the first screen and hides
		// BuyTryOnEquipUI and ShareUI after their Awake).
		foreach (GameObject go in new[] { ui.mail_viewer.gameObject, ui.m_PlayerDress, ui.m_SelectDress, ui.m_SelectPlayer,
			ui.m_rank, ui.m_mail, ui.m_PlayerList, ui.m_Task, ui.m_Shop, ui.m_setting, ui.m_activity, ui.m_levelUp,
			ui.m_DiamondShop, ui.m_cdkey, ui.m_loginGift, ui.m_itemLvUp, ui.m_waiting, ui.m_luckGame, ui.m_startShop,
			ui.m_upgrade, ui.m_bigGift, ui.m_Welcome, ui.m_PlayerAssets, task.m_Task, task.m_Achive, task.m_Treasure,
			task.m_treasureObj })
			go.SetActive(false);
		Online(ui);
		Tasks(task);
		Offers(ui);
	}

	// The online screens (gift code, mail, name, contests, leaderboard): sign-up panels with their costs,
	// the leaderboard grid, the mail dot; the rank screen's panels and the dot start hidden.
	static void Online(UIManage ui)
	{
		UIRank rank = ui.m_rank.GetComponent<UIRank>();
		SignUp(rank.m_Champion, 0, CostType.Cost_Type_Coins, 500);
		SignUp(rank.m_People, 1, CostType.Cost_Type_Diamond, 10);
		Add<UIGrid>(rank.m_RankInfo);
		// The game-select screen's contest entries: the all-player contest, and one not open yet.
		foreach (GameType type in new[] { GameType.Game_Type_AllPk, GameType.Game_Type_UnKnow })
			Scenes.Child(rank.m_pkGame.GetComponent<UIGameSelect>().m_grid, type.ToString(), typeof(GamePanel)).GetComponent<GamePanel>().m_gameType = type;
		GameObject dot = ui.m_Welcome.GetComponent<WelEvent>().mail_pot;
		Add<UISprite>(dot).spriteName = "icon_mail_dot";
		Add<UILabel>(ui.m_mail.GetComponent<MailSystem>().no_mail_).text = "暂无邮件";
		ui.mail_viewer.mail_instance.gameObject.SetActive(false);   // set by Show; no row of its own
		foreach (GameObject go in new[] { rank.m_pkGame, rank.m_EditInfo, rank.m_Register, rank.m_RankInfo, rank.m_Champion, rank.m_People, dot })
			go.SetActive(false);
	}

	// The settings' on/off labels and the luck wheel's spin price (texts the scene shows as they are).
	static void Offers(UIManage ui)
	{
		UISettings s = ui.m_setting.GetComponent<UISettings>();
		Add<UILabel>(s.m_txtAudioOn).text = "音效：开";
		Add<UILabel>(s.m_txtAudioOff).text = "音效：关";
		Add<UILabel>(s.m_txtMusicOn).text = "音乐：开";
		Add<UILabel>(s.m_txtMusicOff).text = "音乐：关";
		UILuckGame luck = ui.m_luckGame.GetComponent<UILuckGame>();
		luck.m_txtCost.text = "1000";
		luck.m_iconCost.spriteName = "icon_gold";
	}

	// Each task row's link to the task list (TaskPanel.m_TaskItem), which redraws the rows.
	static void Tasks(UITask task)
	{
		foreach (GameObject row in task.m_Task.GetComponent<TaskItem>().m_TaskList)
			Add<TaskPanel>(row).m_TaskItem = task.m_Task;
	}

	static void SignUp(GameObject go, int index, CostType cost, int value)
	{
		SignUpPanel p = Add<SignUpPanel>(go);
		p.m_gameIndex = index;
		p.m_costType = cost;
		p.m_costValue = value;
		Add<UILabel>(p.m_txtCost).text = value.ToString();
		Add<UILabel>(p.m_txtSuccess).text = "已报名";
	}
}
