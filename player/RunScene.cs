// The play scene (GameScene): its root objects and the scene data the run needs.
using System;
using UnityEngine;

public static class RunScene
{
	public static void Build()
	{
		Scenes.Root("SoundManager", typeof(SoundManager));
		Scenes.Root("GameAttribute", typeof(GameAttribute));
		Scenes.Root("Recharge", typeof(Recharge));

		// The UI: the play manager with its screens, the dialogs and the floating texts.
		GameObject ui = Scenes.Root("UI Root");
		UIPlayManage pm = Scenes.Child(ui, "UIPlayManage").AddComponent<UIPlayManage>();
		UIGamePlay play = pm.m_play.AddComponent<UIGamePlay>();
		foreach (string list in new[] { "m_hp", "m_skill", "m_skillNum" }) Engine.SetListSize(play, list, 3);
		Scenes.Hearts(play.m_hp);
		play.m_waitResume.AddComponent<WaitResume>();
		play.m_txtFlyCDTime.transform.parent = play.m_flyShield.transform;	// the count-down shows on the gauge's cover
		UseItemManage use = Scenes.Child(pm.m_play, "UseItemManage").AddComponent<UseItemManage>();
		Engine.SetListSize(use, "m_auxList", 4);
		foreach (GameObject aux in use.m_auxList) aux.AddComponent<Useitem>();
		Results(pm.m_result.AddComponent<UIResult>());
		UIRelive relive = pm.m_relive.AddComponent<UIRelive>();
		Engine.SetListSize(relive, "m_ActorRelayList", 4);
		foreach (GameObject panel in relive.m_ActorRelayList) panel.AddComponent<ActorRelayPanel>();
		Scenes.Levelup(pm.m_LevelupUI);
		Scenes.Upgrade(pm.m_upgrade);
		Scenes.Child(ui, "UIJumpText").AddComponent<UIJumpText>();
		Scenes.Child(ui, "UIMessageBox").AddComponent<UIMessageBox>();
		// Hidden at start: every screen but the play view, and the dialogs.
		foreach (Component c in new Component[] { play.m_waitResume.transform, pm.m_result.transform, pm.m_relive.transform,
			pm.m_openTBox, pm.m_LevelupUI, pm.m_diamondShop, pm.m_itemShop, pm.m_itemlvup, pm.m_buyCrazyUI, pm.m_shareUI,
			pm.m_upgrade }) c.gameObject.SetActive(false);

		// The runner, carried along the road by PlayerForward.
		PlayerForward forward = Scenes.Root("Player", typeof(PlayerForward)).GetComponent<PlayerForward>();
		forward.m_floorPrefabs.Add(Resources.Load<GameObject>("Prefabs/Floor"));
		GameObject runner = Scenes.Child(forward.gameObject, "runner");
		runner.tag = "Player";
		runner.AddComponent<Controller>();
		runner.AddComponent<AnimationManager>();
		runner.AddComponent<Animator>();

		Scenes.Root("FloorCache", typeof(FloorCache));
		ItemCache items = Scenes.Root("ItemCache", typeof(ItemCache)).GetComponent<ItemCache>();
		items.m_ltPrefabs.Add(Resources.Load<GameObject>("Prefabs/Item"));
		items.m_ltPrefabs.Add(Resources.Load<GameObject>("Prefabs/Treasure"));

		Art();
		// The guide run's level has guide zones across the road: four swipe hints, then the fly button hint.
		if (PlayerData.newHandGuide) {
			string[] hints = { "LeftGuide", "RightGuide", "UpGuide", "DownGuide" };
			for (int i = 0; i < 4; i++) Zone(20 + 20 * i, (GameGuide.GuideType)(i + 1), GameGuide.CompleteConditions.Slide, hints[i], null);
			Zone(100, GameGuide.GuideType.Guide_Type_Flying, GameGuide.CompleteConditions.Click, "FlyGuide", "m_flyItem");
		}
	}

	// The results' bonus rows fade in one after another (score rows, then coin rows); each row group
	// then counts its total up at the bonus rate, and at the end the record check runs.
	static void Results(UIResult result)
	{
		GameObject[] rows = { result.m_petScore, result.m_equipScore, result.m_actorScore, result.m_petCoin, result.m_equipCoin, result.m_actorCoin };
		ResultEffect[] fx = new ResultEffect[rows.Length];
		TweenAlpha[] fade = new TweenAlpha[rows.Length];
		for (int i = 0; i < rows.Length; i++) {
			fx[i] = rows[i].AddComponent<ResultEffect>();
			rows[i].AddComponent<UISprite>();
			fade[i] = rows[i].AddComponent<TweenAlpha>();
			fade[i].enabled = false;
		}
		for (int i = 0; i < rows.Length - 1; i++) fade[i].onFinished.Add(new EventDelegate(fx[i + 1].StartEffect));
		fade[2].onFinished.Add(new EventDelegate(() => result.OnScoreAddComeUp(fx[2].m_txtNum)));
		fade[5].onFinished.Add(new EventDelegate(() => result.OnCoinAddComeUp(fx[5].m_txtNum)));
		fade[5].onFinished.Add(new EventDelegate(result.OnHighScore));
		result.m_highIcon.AddComponent<UISprite>().spriteName = "icon_record";
		result.m_highIcon.SetActive(false);
	}

	// What the prefab files cannot say: the treasure pickup's kind, the hints start hidden, each
	// showing its picture, and the floating texts fade out.
	static void Art()
	{
		Resources.Load<GameObject>("Prefabs/Treasure").GetComponent<Item>().typeItem = Item.TypeItem.Treasure;
		foreach (Transform hint in Resources.Load<GameObject>("Prefabs/UI/GameGuide").transform) {
			hint.GetComponent<UISprite>().spriteName = hint.name;
			hint.gameObject.SetActive(false);
		}
		foreach (string text in new[] { "Prefabs/UI/JumpText", "Prefabs/UI/CoinJump" })
			Resources.Load<GameObject>(text).GetComponent<TweenAlpha>().to = 0f;
	}

	static void Zone(float z, GameGuide.GuideType type, GameGuide.CompleteConditions cc, string hint, string control)
	{
		GameObject go = new GameObject("ActiveGuide " + hint);
		go.transform.position = new Vector3(0, 0, z);
		go.transform.localScale = new Vector3(7, 4, 1);
		go.AddComponent<Collider>();
		ActiveGuide zone = go.AddComponent<ActiveGuide>();
		zone.guide = type;
		zone.m_completeConditions = cc;
		zone.guideName = hint;
		zone.controlName = control;
	}
}
