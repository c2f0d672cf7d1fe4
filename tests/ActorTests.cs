using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// The actor screens through the player: select and buy actors, level them up, dress them.
public class ActorTests
{
	const string Select = "wait 5;click m_btnGet;wait 1;click btn_start;wait 1", Box = "UI Root/Camera/MessageBox(Clone)";

	/// The texts and sprite names the objects at a path ending (or, with under, below it) showed, in order.
	static string[] Shown(string output, string path, bool under = false) =>
		Regex.Matches(output, Regex.Escape(path) + (under ? "\\S*" : "") + " (?:\"([^\"]*)\"|\\[([^\\]]*)\\])")
			.Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();

	/// An install's saves (a new one unless given): money and materials set through the game's own saves.
	static string Saves(int coins, int diamonds, string file = null, params int[] stuff) => Play.Saves(() => {
		PlayerData.coins = coins;
		PlayerData.diamond = diamonds;
		PlayerData.m_packSaveInfo = new PackageSaveInfo();
		for (int i = 0; i < stuff.Length; i += 2) PlayerData.SetPackItem(ItemType.Item_Type_Stuff, stuff[i], stuff[i + 1]);
	}, file);

	[Fact]
	public void BrowseActorsBuyThemAndShareWhenAllFourAreOwned()
	{
		const string Screen = "UI Root/UIManage/m_SelectPlayer", Buy = ";click m_btnBuy;click m_btnDefine;wait 1.2";
		// Left twice to lala (100 diamonds, none owned): confirm, then the smallest pack that covers it (unpaid);
		// a swipe goes back to tutu.
		Play p = Play.Run(Select + ";click m_btnLeft;wait 1;click m_btnLeft;wait 1;show " + Screen + ";click m_btnBuy;show " + Box +
			";click m_btnDefine;wait 0.5;show " + Box + ";click m_btnDefine;drag 900 400 500 400;wait 1;show " + Screen);
		Assert.Equal(new[] { "text_name_lala", "lv 1", "text_name_tutu", "lv 1" }, Shown(p.Out, Screen + "/m_txtActor", true));
		Assert.Equal(new[] { "分数+5%", "金币+5%" }, Shown(p.Out, "m_txtDesc1"));
		Assert.Equal(6, Regex.Matches(p.Out, "m_hp/m_heartIcon\\d/heart \\[icon_heart\\]").Count);
		Assert.Equal(2, Regex.Matches(p.Out, "m_btnBuy \\(click\\)").Count);
		Assert.DoesNotContain("m_btnGameStart", p.Out);
		Assert.Equal(new[] { "花100钻石购买拉拉？", "花10元购买122钻石？" }, Shown(p.Out, "m_txtContent"));
		Assert.Contains("rechargefailed 7", p.Err);
		// With the money: tutu for coins, lala and titi for diamonds; the fourth opens the share.
		p = Play.Run("wait 5;click btn_start;wait 1" + Buy + ";click m_btnLeft;wait 1" + Buy + ";click m_btnLeft;wait 1" + Buy + ";show",
			Saves(20000, 300, p.Prefs));
		Assert.Equal(new[] { "0", "0" }, Shown(p.Out, "m_txtCoins").Concat(Shown(p.Out, "m_txtDiamond")));
		Assert.Contains(Screen + "/m_btnGameStart (click)", p.Out);
		Assert.Contains("m_shareUI/m_txtDec \"集齐了全部四个角色！\"", p.Out);
	}

	[Fact]
	public void LevelUpOneLevelAtATimeToTheTop()
	{
		const string Lv = "UI Root/UIManage/m_levelUp", Up = "UI Root/UIManage/m_upgrade";
		// 29500 coins + today's 500 pay jojo's four levels; full level goes to payment and stays unpaid.
		Play p = Play.Run(Select + ";click m_btnLvUp;wait 0.5;click m_btnFull;show " + Lv + ";click m_btnLv;wait 5;show " + Up +
			";click m_btnLv;click m_btnLv;click m_btnLv;show " + Lv + ";show UI Root/UIManage/m_txtCoins", Saves(29500, 0));
		Assert.Equal(new[] { "lv1", "lv5" }, Shown(p.Out, "m_lvBefore/m_txtlv"));
		Assert.Equal(new[] { "lv2", "lv5" }, Shown(p.Out, "m_lvAfter/m_txtlv"));
		Assert.Equal(new[] { "2000", "0" }, Shown(p.Out, "m_txtLvCost"));
		Assert.Equal(new[] { "lv1", "lv2", "分数加成:", "0%", "2%", "金币加成:", "0%", "2%" }, Shown(p.Out, Up + "/m_", true).Where(s => s != "icon_head_jojo"));
		Assert.Equal(3 + 5, Regex.Matches(p.Out, "m_lvAfter/m_hp/m_heartIcon\\d/heart").Count);	// lv2, then lv5
		Assert.Contains(Lv + "/m_btnLv (disabled)\n" + Lv + "/m_btnFull (disabled)", p.Out);
		Assert.Equal(new[] { "0" }, Shown(p.Out, "m_txtCoins"));
		Assert.Contains("unitypay: Recharge 0 -> unpaid", p.Err);
	}

	[Fact]
	public void DressTryOnBuyWearTakeOffMergeAndBuyTriedOnAtStart()
	{
		const string Grid = "UI Root/UIManage/m_SelectDress/m_grid", First = Grid + "/EquipPanel(Clone)/m_equipIcon", Third = First + "@3";
		// Three of material 205 merge into the second cloth; the first cloth (10000 coins) is tried on, bought (and
		// so worn), taken off and worn again; a hat tried on unowned is offered at the start for diamonds: with the
		// third cloth (70) tried on too, the 80 diamonds cover each alone but not both, so the diamond shop opens.
		Play p = Play.Run(Select + ";click m_btnDress;wait 0.5;show " + Grid + ";click " + First + ";click m_buyEquip;click " + First +
			";show " + Grid + ";click " + First + ";show " + Grid + ";show UI Root/UIJumpText;click m_btnHat;show " + Grid + ";click " + First +
			";click m_btnCloth;click " + Third + ";click m_btnDefine;wait 0.5;click m_btnGameStart;show UI Root/UIManage/m_buyTryOnEquipUI;click m_BtnBuy;wait 0.5" +
			";show UI Root/UIManage/m_DiamondShop/m_btnClose;click UI Root/UIManage/m_DiamondShop/m_btnClose;click m_btnDress;wait 0.5;click m_btnCloth;click " + Third +
			";click m_btnDefine;wait 0.5;click m_btnGameStart;show UI Root/UIManage/m_buyTryOnEquipUI;click m_BtnBuy;wait 0.5;show",
			Saves(20000, 80, null, 205, 3));
		Assert.Equal(new[] { "1", "1", "1", "0", "1" }, Shown(p.Out, "EquipPanel(Clone)/m_num").Select(n => n.Substring(9, 1)));
		Assert.Equal(new[] { "icon_cloth01_1", "icon_cloth02_1", "icon_cloth03_1", "icon_cloth04_1" }, Shown(p.Out, "m_equipIcon").Take(4));
		Assert.Equal("icon_hat01_1", Shown(p.Out, "m_equipIcon")[12]);
		Assert.Equal(new[] { "试穿运动服", "购买成功！", "已穿上运动服\\n得分+5%" }, Shown(p.Out, "JumpText(Clone)").Take(3));
		Assert.Equal(new[] { "icon_diamond", "102", "icon_diamond", "32" }, Shown(p.Out, "m_buyTryOnEquipUI/m_", true));
		Assert.Contains("m_DiamondShop/m_btnClose (click)", p.Out);
		Assert.Equal(new[] { "10500", "48" }, Shown(p.Out, "m_txtCoins").Concat(Shown(p.Out, "m_txtDiamond")));
		Assert.Contains("m_startShop/m_btnStart (click)", p.Out);
	}
}
