/*
 * Drives the menu's offer screens with scripted player runs and checks what they print and save.
 * Each test passes Play.Run a semicolon-separated script of waits, clicks, slides, key presses and
 * show commands. It then asserts on p.Out, which lists the shown objects with their texts or
 * sprite names, and on p.Err, which holds logs such as payment results. p.Prefs carries one run's
 * PlayerPrefs into a later run or into Play.With, which runs code against that install's saves to
 * change them or to read them back.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// The menu's offers and small screens (daily gift, settings, activity menu, luck wheel,
/// diamond shop and coin exchange, big gift) through the player.
public class MenuOffersTests
{
	const string UI = "UI Root/UIManage/";

	/// An install whose login gift was already seen today, with the given coins and diamonds.
	static string Saves(int coins, int diamonds) => Play.Saves(() => {
		PlayerData.coins = coins;
		PlayerData.diamond = diamonds;
		// Marks the login gift as seen today, so the gift is not claimed again and the coins stay
		// as given. DailyGift instead clears this field to make the next run a new day.
		PlayerData.m_loginGiftTime = DateTime.Today.ToString();
	});

	[Fact]
	public void DailyGiftIsClaimedSavedAndTheNextDayGoesOn()
	{
		Play p = Play.Run("wait 5;click m_btnGet;wait 0.1;show UI Root/UIJumpText");
		Assert.Contains("JumpText(Clone) \"获得500金币\"", p.Out);
		Play.With(p.Prefs, () => PlayerData.m_loginGiftTime = "");	// a day later
		Play next = Play.Run("wait 5;show " + UI + "m_loginGift;show " + UI + "m_txtCoins;click m_btnGet;wait 0.1;show UI Root/UIJumpText", p.Prefs);
		Assert.Contains("m_daygift0 [bg_pay_blue]", next.Out);
		Assert.Contains("m_daygift1 [bg_pay_yellow]", next.Out);
		// The 1000 coins of a new install plus the 500 claimed on the first day give 1500.
		Assert.Contains("m_txtCoins \"1500\"", next.Out);
		Assert.Contains("JumpText(Clone) \"获得2磁铁\"", next.Out);
		// Two claims on two runs leave the saved gift day at 2.
		Assert.Equal(2, Play.With(p.Prefs, () => PlayerData.m_giftday));
	}

	[Fact]
	public void SettingsSwitchAndVolumesAreSaved()
	{
		Play p = Play.Run("wait 5;click m_btnGet;click btn_settings;click m_btnMusic;slide m_sliderMusic 0.3;slide m_sliderAudio 0.6");
		// Starts from the first run's PlayerPrefs, so the switch texts it shows come from what the
		// first run saved.
		Play again = Play.Run("wait 5;click btn_settings;show " + UI + "m_setting", p.Prefs);
		Assert.Contains("m_setting/m_txtMusicOff \"音乐：关\"", again.Out);
		Assert.Contains("m_setting/m_txtAudioOn \"音效：开\"", again.Out);
		Assert.Equal((false, 0.3f, 0.6f), Play.With(p.Prefs, () => (PlayerData.music_on, PlayerData.music_volumn, PlayerData.audio_volumn)));
	}

	[Fact]
	public void ActivityMenuOpensGiftCodeMailboxAndAchievements()
	{
		const string A = UI + "m_activity/";
		// With --offline each web request fails at once, so the reward button ends in the
		// not-connected message box.
		Play p = Play.Run("wait 5;click m_btnGet;click btn_activity;click " + A + "m_btnCdkey;show " + UI + "m_cdkey;click " + UI
			+ "m_cdkey/m_btnClose;click " + A + "m_btnReward;show UI Root/Camera;show " + A + ";click m_btnOk;click btn_activity;click "
			+ A + "m_btnAchivement;show " + UI + "m_Task", null, "--offline");
		Assert.Contains(UI + "m_cdkey/m_btnOk (click)", p.Out);
		Assert.Contains("MessageBox(Clone)/m_txtContent \"网络未连接\"", p.Out);
		// The activity screen was shown after the reward button but printed nothing, so it had
		// closed by then.
		Assert.DoesNotContain(A, p.Out);
		Assert.Contains("AchivePanel(Clone)/m_name \"跑者一\"", p.Out);
	}

	[Fact]
	public void LuckWheelAsksForCoinsThenSpinsAndGrantsAPrize()
	{
		const string L = UI + "m_luckGame/";
		Play p = Play.Run("wait 5;click btn_luck;show " + L + "m_txtCost;click " + L + "m_btnRoll;show UI Root/Camera;click m_btnDefine;show "
			+ UI + "m_txtCoins;click " + L + "m_btnRoll;show " + UI + "m_txtCoins" + string.Concat(Enumerable.Repeat(";wait 0.5;show UI Root/UIJumpText", 40)),
			Saves(999, 20));
		Assert.Contains("m_txtCost \"1000\"", p.Out);
		Assert.Contains("m_txtContent \"用20钻石兑换6000金币？\"", p.Out);
		// 999 coins fall short of the 1000 cost, so the first roll offers 20 diamonds for 6000
		// coins, which makes 6999. The second roll spends 1000, leaving 5999.
		Assert.Equal(new[] { "6999", "5999" }, Play.Texts(p.Out, "m_txtCoins"));
		Assert.Matches("JumpText\\(Clone\\) \"获得：[^\"]+x[0-9]+\"", p.Out);
	}

	[Fact]
	public void DiamondPacksStayUnpaidAndTwentyDiamondsBuy6000Coins()
	{
		const string D = UI + "m_DiamondShop/";
		Play p = Play.Run("wait 5;click btn_start;click m_btnAddDiamonds;show " + D + ";click " + D + "m_grid/diamond_Show(Clone)/m_btnBuy;wait 0.5;show "
			+ UI + "m_txtDiamond;click " + D + "m_btnClose;click m_btnAddCoins;click m_btnDefine;show " + UI + "m_txtCoins;show " + UI + "m_txtDiamond",
			Saves(1000, 20));
		Assert.Equal(new[] { "一把钻石", "一袋钻石", "一箱钻石", "VIP礼包" }, Play.Texts(p.Out, "m_txtTitle"));
		Assert.Equal(new[] { "5元", "10元", "15元", "30元" }, Play.Texts(p.Out, "m_txtCost"));
		Assert.Contains("Recharge 5 -> unpaid", p.Err);
		// The cheapest pack ends unpaid and the diamonds stay at 20. The exchange then spends them
		// all, and 1000 + 6000 gives the 7000 coins.
		Assert.Equal(new[] { "20", "0" }, Play.Texts(p.Out, "m_txtDiamond"));
		Assert.Equal(new[] { "7000" }, Play.Texts(p.Out, "m_txtCoins"));
	}

	[Fact]
	public void BigGiftGoesToPaymentUnpaidAndCloses()
	{
		const string B = UI + "m_bigGift";
		Play p = Play.Run("wait 5;click m_btnGet;click btn_start;click m_btnGiftbag;show " + B + ";click " + B + "/m_btnGet;wait 0.5;show UI Root/Camera;show "
			+ UI + "m_txtDiamond;click " + B + "/m_btnClose;show " + B);
		// Only the first show printed the gift's buy button; the show after m_btnClose printed
		// none, so closing hid the screen.
		Assert.Single(Regex.Matches(p.Out, "m_bigGift/m_btnGet \\(click\\)"));
		Assert.Contains("Recharge 10 -> unpaid", p.Err);
		Assert.DoesNotContain("MessageBox", p.Out);
		Assert.Equal(new[] { "0" }, Play.Texts(p.Out, "m_txtDiamond"));
	}
}
