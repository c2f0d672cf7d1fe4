using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// The run (GameScene), started from the menu through the start shop.
public class RunTests
{
	const string Start = "wait 5;click btn_start;wait 1;click m_btnGameStart;wait 1;click m_btnStart;wait 4;";
	const string Hud = "UI Root/UIPlayManage/m_play";
	const string Relive = "UI Root/UIPlayManage/m_relive";
	const string Die = "hit Obstacle;hit Obstacle;hit Obstacle;wait 2;";

	// An install past the guide run, with the game's encoded ints ("key value").
	static string Install(params string[] saves) => Play.Install(saves.Select(s => "$" + s).Prepend("newhandguide 0").ToArray());

	// Each HUD screen printed (they start with the distance label).
	static string[] Huds(string output) => output.Split(Hud + "/m_txtRunMeter").Skip(1).ToArray();
	static int Num(string screen, string name) => int.Parse(Regex.Match(screen, Regex.Escape(name) + " ?\"[+x×]?(\\d+)").Groups[1].Value);
	static int Hearts(string screen) => Regex.Matches(screen, "heart \\[icon_heart\\]").Count;

	[Fact]
	public void RunnerMovesJumpsRollsAndLosesHearts()
	{
		Play p = Play.Run(Start + "wait 2;show " + Hud + ";key UpArrow;hit ObstacleLow;drag 300 400 300 100;hit ObstacleHigh;wait 1;show " + Hud
			+ ";hit Obstacle;show " + Hud, Install());
		string[] s = Huds(p.Out);
		Assert.Equal(3, s.Length);
		Assert.True(Num(s[1], "") > Num(s[0], "") + 5, p.Out);
		Assert.Equal(new[] { 3, 3, 2 }, s.Select(Hearts).ToArray());
	}

	[Fact]
	public void PowerUpsUseUpItemsAndNoneLeftOpensTheShop()
	{
		string crazy = "UI Root/UIPlayManage/m_buyCrazyUI";
		Play p = Play.Run(Start + "click m_skill0;click m_btnCrazy;wait 3;show " + Hud + ";wait 5.2;show " + Hud + ";click m_btnCrazy;click m_btnCrazy;show " + crazy
			+ ";click " + crazy + "/m_btnBuyCrazy;wait 1;show " + Hud + "/m_waitResume;wait 4;"
			+ "wait 22;click m_flyItem;hit Obstacle;show " + Hud + ";click m_skill2;show UI Root/UIPlayManage", Install());
		string hud = Huds(p.Out)[0];
		Assert.Contains("m_skillNum0 \"x1\"", hud);
		Assert.Contains("m_txtCrazyNum \"×1\"", hud);
		Assert.Contains("[icon_item_magnet]", hud);
		Assert.DoesNotContain("[icon_item_magnet]", Huds(p.Out)[1]);	// the magnet's 8 s at level 1 are over
		Assert.Contains("[icon_item_stealth]", hud);
		Assert.True(Num(hud, "m_txtCoins") > 0, hud);
		Assert.Contains(crazy + "/m_btnBuyCrazy (click)", p.Out);
		Assert.Contains("m_waitResume/m_txtTime \"3\"", p.Out);
		Assert.Contains("rechargefailed 4", p.Err);
		Assert.Equal(3, Hearts(Huds(p.Out)[2]));
		Assert.Contains("Click Fly Item", p.Err);
		Assert.Contains("m_itemShop/m_grid/Item_Show(Clone)/m_imgSprite [icon_item_double]", p.Out);
	}

	[Fact]
	public void PauseWaitsForTheCountDownOrQuitsToTheMenu()
	{
		Play p = Play.Run(Start + "click m_btnPause;show " + Hud + ";wait 2;show " + Hud + ";click m_btnCancel;show " + Hud
			+ ";wait 4;show " + Hud + ";click m_btnPause;click m_btnDefine;wait 3;show", Install());
		string[] s = Huds(p.Out);
		Assert.Equal(Num(s[0], ""), Num(s[1], ""));
		Assert.Contains("m_waitResume/m_txtTime \"3\"", s[2]);
		Assert.True(Num(s[3], "") > Num(s[2], "") + 5, p.Out);
		Assert.Contains("UI Root/UIManage/m_txtCoins \"1000\"", s[3]);
	}

	[Fact]
	public void InRunItemShopLeadsToTheDiamondShopAndBack()
	{
		// The first item goes up a level for the 1000 coins (the level-up panel shows it); the next level's 2000
		// are short: the coin exchange, and with no diamonds for it the diamond offer.
		const string Shop = "UI Root/UIPlayManage/m_itemShop", Box = "UI Root/UIMessageBox/m_camera/MessageBox(Clone)";
		Play p = Play.Run(Start + "click m_skill2;click m_btnCoinAdd;show UI Root/UIPlayManage/m_diamondShop;click UI Root/UIPlayManage/m_diamondShop/m_btnClose;"
			+ "click " + Shop + "/m_grid/Item_Show(Clone)/m_btnLevelUp;click m_btnLv;wait 3;show UI Root/UIPlayManage/m_upgrade;click m_btnOk;show " + Shop
			+ "/m_grid;click m_btnLv;show " + Box + ";click " + Box + "/m_btnDefine;wait 1;show " + Box + ";click " + Box + "/m_btnCancel;"
			+ "click UI Root/UIPlayManage/m_itemlvup/m_btnClose;click " + Shop + "/m_btnClose;show " + Hud + ";wait 4;show " + Hud, Install());
		Assert.Contains("m_diamondShop/m_grid/diamond_Show(Clone)/m_txtCost", p.Out);
		Assert.Contains("m_upgrade/m_info0/m_title \"飞行时间:\"", p.Out);
		Assert.Equal("lv2", Play.Texts(p.Out, Shop + "/m_grid/Item_Show(Clone)/m_txtLv")[0]);
		Assert.Equal(new[] { "用20钻石兑换6000金币？", "花5元购买55钻石？" }, Play.Texts(p.Out, "m_txtContent"));
		string[] s = Huds(p.Out);
		Assert.Contains("m_waitResume/m_txtTime \"3\"", s[0]);
		Assert.True(Num(s[1], "") > Num(s[0], "") + 5, p.Out);
	}

	[Fact]
	public void ReviveForDiamondsThenGoOnWithAnotherActorForCoins()
	{
		string panel = Relive + "/m_ActorRelayList";
		Play p = Play.Run(Start + Die + "show " + Relive + ";click " + panel + "0/m_btnBuy;wait 3;show " + Hud + ";" + Die
			+ "show " + Relive + ";click " + panel + "1/m_btnBuy;wait 1;show " + Hud + ";wait 3;" + Die
			+ "click " + panel + "2/m_btnBuy;click m_btnDefine;wait 1;show UI Root/UIPlayManage/m_LevelupUI", Install("diamond 200", "actor1:isUnlock 1"));
		Assert.Contains(panel + "0/m_imgBuyDec [text_revive]", p.Out);
		Assert.Contains(panel + "0/m_txtCost \"25\"", p.Out);
		Assert.Contains(panel + "1/m_imgBuyDec [text_relay]", p.Out);
		Assert.Contains(panel + "1/m_txtCost \"1000\"", p.Out);
		Assert.Contains(Relive + "/m_txtDiamond \"175\"", p.Out);
		string[] s = Huds(p.Out);
		Assert.Equal(2, s.Length);
		Assert.Equal(3, Hearts(s[0]));
		Assert.True(Hearts(s[1]) > 0);
		// A locked actor bought on the third death (lala, 100 diamonds): the level-up panel shows its next level.
		Assert.Contains("m_LevelupUI/m_lvAfter/m_txtInfo1 \"分数+8%\"", p.Out);
		Assert.Equal(4, Regex.Matches(p.Out, "m_lvAfter/m_hp/m_heartIcon\\d/heart \\[icon_heart\\]").Count);
	}

	[Fact]
	public void ClosingReviveGrantsRewardsThenResultsCreditTheMenu()
	{
		Play p = Play.Run(Start + "wait 50;" + Die + "click m_btnClose;wait 9;show UI Root/UIPlayManage/m_openTBox;click m_btnDefine;"
			+ "wait 5;show UI Root/UIPlayManage/m_result;click m_btnNext;click m_btnDefine;wait 5;show UI Root/UIManage/m_txtCoins;click m_btnReward;show UI Root/UIManage/m_Task", Install());
		// The 500 m reward is 200 coins (boxes picked up on the road may add more).
		string gold = "item_icon" + Regex.Match(p.Out, "item_icon(\\d+) \\[icon_gold\\]").Groups[1].Value + "/number_";
		Assert.True(Num(p.Out, gold) >= 200, p.Out);
		int distance = Num(p.Out, "m_txtDistance"), score = Num(p.Out, "m_result/m_txtScore"), coins = Num(p.Out, "m_result/m_txtCoins");
		Assert.InRange(distance, 500, 600);
		Assert.Equal(distance, score);
		Assert.Contains("m_result/m_highIcon [icon_record]", p.Out);
		Assert.EndsWith("：" + score + "\"", Regex.Match(p.Out, "m_txtHigh \"[^\"]*\"").Value);
		Assert.Equal(1000 + Num(p.Out, gold) + coins, Num(p.Out, "UI Root/UIManage/m_txtCoins"));
		// Achievements counted the run: single-run distance and coins.
		Assert.Contains("m_curNum \"" + distance + "/500\"", p.Out);
		Assert.Contains("m_curNum \"" + coins + "/200\"", p.Out);
	}

	[Fact]
	public void LongRunBoxFliesIconsOneByOneAndResultsCountUpToTheRecord()
	{
		// Past 3000 m the box holds at least coins, a magnet and a part; the score pet adds 5% to count up.
		Play p = Play.Run(Start + "wait 310;" + Die + "click m_btnClose;wait 2.4;show UI Root/UIPlayManage/m_openTBox;wait 9;"
			+ "click UI Root/UIPlayManage/m_openTBox/m_btnDefine;wait 8;show UI Root/UIPlayManage/m_result", Install("curPet 1"));
		// 1 s to open, 0.7 s before the first flight of 0.5 s: the first icon has landed, only the second flies.
		Assert.Equal(2, Regex.Matches(p.Out, "m_openTBox/item_icon\\d+ \\[").Count);
		// Counted up on its own: the score shown is the record kept, and the confirm button is there.
		Assert.Equal(Play.With(p.Prefs, () => PlayerData.historyHigh), Num(p.Out, "m_result/m_txtScore"));
		Assert.Contains("m_result/m_btnDefine (click)", p.Out);
	}

	[Fact]
	public void FirstRunShowsGuideHintsThatCloseOnTheRightInput()
	{
		string guide = "UI Root/UIPlayManage/GameGuide(Clone)", ui = "UI Root/UIPlayManage";
		Play p = Play.Run(Start + "wait 1.5;show " + guide + ";key LeftArrow;show " + guide + ";wait 9;show " + ui + ";wait 1;show " + ui
			+ ";click m_flyItem;wait 1;show " + ui);
		string[] s = Huds(p.Out);
		Assert.Single(Regex.Matches(p.Out.Substring(0, p.Out.IndexOf(Hud)), "LeftGuide \\[LeftGuide\\]"));
		Assert.Contains("FlyGuide [FlyGuide]", s[0]);
		Assert.Contains("FlyGuide [FlyGuide]", s[1]);
		Assert.Equal(Num(s[0], ""), Num(s[1], ""));
		Assert.DoesNotContain("FlyGuide", s[2]);
		Assert.True(Num(s[2], "") > Num(s[1], ""), p.Out);
	}
}
