/*
 * Each test writes an install with Play.Install, runs the player through the menu's shops, tasks,
 * achievements and chests, and checks the printed texts. Results that must persist are read
 * straight from the prefs file, where plain ints appear as "i\tkey\tvalue" lines and encoded ints
 * as base64 after an "s" tag. SavedCoins undoes that encoding for coins. Several scripts first
 * click m_btnGet, the login gift, and that changes the coin arithmetic.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// The menu's item and pet shop, tasks, achievements, treasure chests and the start shop.
public class ShopTaskTests
{
	const string Task = "UI Root/UIManage/m_Task", Row0 = Task + "/m_Task/m_TaskList0", Coins = "UI Root/UIManage/m_txtCoins";

	/// <summary>
	/// This reverses Play.Install's encoding: the base64 after "s\tcoins\t" is turned back into an
	/// int with BitConverter.
	/// </summary>
	static int SavedCoins(Play p) =>
		BitConverter.ToInt32(Convert.FromBase64String(Regex.Match(File.ReadAllText(p.Prefs), "s\tcoins\t(\\S+)").Groups[1].Value));

	[Fact]
	public void ItemShopBuysAndLevelsUpItems()
	{
		string item = "UI Root/UIManage/m_Shop/m_Item/m_grid/Item_Show(Clone)", lv = "UI Root/UIManage/m_itemLvUp";
		// After the buy there are 1400 coins; the level-up panel's cost of 1000 then takes them
		// down to 400.
		Play p = Play.Run("wait 5;click m_btnGet;click btn_start;click m_btnShop;click " + item + "/m_btnBuy;show " + item + ";show " + Coins
			+ ";click " + item + "/m_btnLevelUp;show " + lv + ";click m_btnLv;show " + Coins + ";show " + item + "/m_txtLv;click m_btnFull;show UI Root/Camera",
			Play.Install("$coins 1500"));	// +500 from the login gift
		Assert.Contains(item + "/m_num \"x1\"", p.Out);
		Assert.Contains(Coins + " \"1400\"", p.Out);
		Assert.Contains(lv + "/m_lvAfter/m_txtlv \"lv2\"", p.Out);
		Assert.Contains(lv + "/m_txtLvCost \"1000\"", p.Out);
		Assert.Contains(Coins + " \"400\"", p.Out);
		Assert.Contains(item + "/m_txtLv \"lv2\"", p.Out);
		Assert.Contains("m_txtContent \"花10元购买122钻石？\"", p.Out);	// no diamonds for the full level: the diamond offer
		// The item level is saved as a plain int in the prefs file.
		Assert.Contains("i\tItem0:Level\t2", File.ReadAllText(p.Prefs));
	}

	[Fact]
	public void PetShopBuysSummonsLevelsAndDismissesAPet()
	{
		string card = "UI Root/UIManage/m_Shop/m_Sprite/m_grid/Sprite_Show(Clone)";
		Play p = Play.Run("wait 5;click m_btnGet;click btn_start;click m_btnShop;click m_btnSprite;click " + card + "/m_btnBuy;click " + card
			+ "/m_btnCall;show " + card + "/m_txtCall;click " + card + "/m_btnLvUp;click m_btnLv;click " + card + "/m_btnCall;show " + card + ";show " + Coins,
			Play.Install("$coins 20000"));
		// Calling a pet switches its label to the call-back sprite, and calling it again switches
		// the label back.
		Assert.Contains(card + "/m_txtCall [text_call_back_shop]", p.Out);
		Assert.Contains(card + "/m_txtCall [text_call]", p.Out);
		Assert.Contains(card + "/m_txtLv \"lv2\"", p.Out);
		Assert.Contains(Coins + " \"13000\"", p.Out);	// 20000 + 500 gift - 5000 - 2500
		string prefs = File.ReadAllText(p.Prefs);
		Assert.Contains("i\tpet0:isUnlock\t1", prefs);
		Assert.Contains("i\tpet0:Level\t2", prefs);
	}

	[Fact]
	public void TasksAcceptQuitRefreshAndPayWhenDone()
	{
		string tasks = "click btn_start;click m_btnReward;click " + Task + "/m_btnTask;";
		// Every slot starts as task 7 (use a magnet twice in one run), and the two m_skill0 clicks
		// in the run bring the accepted task to 2/2.
		Play p = Play.Run("wait 5;" + tasks + "click " + Row0 + "/m_btnAccept;click m_btnFresh;show " + Task + "/m_Task;click " + Row0 + "/m_btnQuit;show "
			+ Row0 + ";click " + Row0 + "/m_btnAccept;click " + Task + "/m_btnClose;click m_btnGameStart;click m_btnStart;wait 4;click m_skill0;wait 9;"
			+ "click m_skill0;wait 2;hit Obstacle;hit Obstacle;hit Obstacle;wait 2;click m_btnClose;wait 9;click UI Root/UIPlayManage/m_openTBox/m_btnDefine;wait 5;"
			+ "show UI Root/UIPlayManage/m_result/m_txtCoins;"
			+ "click m_btnNext;click m_btnDefine;wait 5;" + tasks + "show " + Row0 + ";click " + Row0 + "/m_btnGet;show " + Row0,
			Play.Install("newhandguide 0", "Task0:ID 7", "Task1:ID 7", "Task2:ID 7", "Task3:ID 7", "Task4:ID 7"));
		// Row 0 is shown four times, so splitting on its info label gives five pieces; pieces 1 to
		// 4 are those shows in order.
		string[] rows = p.Out.Split(Row0 + "/m_txtInfo");
		Assert.Equal(5, rows.Length);
		Assert.Contains("m_txtCur \"0/2\"", rows[1]);
		Assert.Contains("m_btnQuit (click)", rows[1]);
		Assert.True(Regex.Matches(rows[1], "单局使用磁铁2次").Count < 5, p.Out);	// the refresh changed the other rows
		Assert.Contains("m_btnAccept (click)", rows[2]);
		Assert.Contains("m_txtCur \"2/2\"", rows[3]);
		Assert.Contains("m_btnGet (click)", rows[3]);
		Assert.Contains("m_btnAccept (click)", rows[4]);
		int runCoins = int.Parse(Regex.Match(p.Out, "m_result/m_txtCoins \"\\+(\\d+)\"").Groups[1].Value);
		// SavedCoins is read after the claim: 1000 starting coins + the run's coins + 300 from the
		// finished task.
		Assert.True(SavedCoins(p) >= 1000 + runCoins + 300, p.Out);	// a treasure box picked up on the road may add more
	}

	[Fact]
	public void AchievementClaimPaysAndMovesToTheNextTier()
	{
		string row = Task + "/m_Achive/m_grid/AchivePanel(Clone)";
		// Unlocking a second actor makes the "2 actors" tier claimable from the start.
		Play p = Play.Run("wait 5;click m_btnGet;click btn_start;click m_btnReward;show " + Task + "/m_Achive;click " + row + "/m_btnGet;show " + Task
			+ ";show " + Coins, Play.Install("$actor1:isUnlock 1"));
		// The first print of the task tab button divides the shows made before the claim from
		// those made after it.
		int split = p.Out.IndexOf(Task + "/m_btnTask");
		string before = p.Out.Substring(0, split), after = p.Out.Substring(split);
		Assert.StartsWith(row + "/m_btnGet (click)", before);	// the claimable one first
		Assert.Matches("解锁2个角色\"\n[^\n]*m_curNum \"2/2\"", before);
		Assert.Matches("解锁3个角色\"\n[^\n]*m_curNum \"2/3\"", after);
		Assert.Matches("解锁2个角色\"\n[^\n]*m_curNum \"完成\"\n" + Regex.Escape(Task) + "/m_backItem", after);	// done, last
		Assert.Contains(Coins + " \"2000\"", p.Out);
		// The claim's achievement points are saved as a plain int.
		Assert.Contains("i\tAchivePoints\t5", File.ReadAllText(p.Prefs));
	}

	[Fact]
	public void TreasureChestOpensOnceWithEnoughPointsAndSwipesOn()
	{
		string box = Task + "/m_Treasure";
		Play p = Play.Run("wait 5;click btn_start;click m_btnReward;click m_backItem;show;click m_boxClick;show UI Root/UIJumpText;click m_boxClick;drag 600 400 500 400;wait 3;show " + box + "/m_txtPoint",
			Play.Install("achive14:ID 0"));
		Assert.Contains(box + "/m_txtPoint \"35/30\"", p.Out);
		Assert.Contains(box + "/m_itemList0/m_itemNum \"x1000\"", p.Out);
		Assert.DoesNotContain("m_SelectPlayer", p.Out);
		Assert.Contains("Chest 1 opened", p.Out);
		// The second click does not open the chest again; the drag moves on to the next chest,
		// which needs 80.
		Assert.Contains(box + "/m_txtPoint \"35/80\"", p.Out);	// swiped on to the next chest
		// With no login gift clicked here, the result is 1000 + the chest's 1000 = 2000.
		Assert.Equal(2000, SavedCoins(p));
		Assert.Contains("i\tItem3:Num\t4", File.ReadAllText(p.Prefs));
	}

	[Fact]
	public void StartShopBuysThenTheStartEffectLoadsTheRun()
	{
		string shop = "UI Root/UIManage/m_startShop";
		Play p = Play.Run("wait 5;click m_btnGet;click btn_start;click m_btnGameStart;click " + shop + "/m_grid/Item_Show(Clone)/m_btnBuy;show " + shop
			+ ";click m_btnStart;wait 1;show UI Root/UIManage;wait 3", Play.Install("newhandguide 0"));
		Assert.Contains(shop + "/m_grid/Item_Show(Clone)/m_num \"x1\"", p.Out);
		// A second into the effect the menu is still there, its screens cleared; then loading asks for the run.
		Assert.Single(Regex.Matches(p.Out, "m_startShop/m_btnStart"));
		Assert.Contains(Coins, p.Out);
		Assert.DoesNotContain("m_SelectPlayer", p.Out);
		// Loading the run is reported on stderr, not on stdout.
		Assert.Contains("loading scene:GameScene", p.Err);
	}
}
