/*
 * Each test starts its own copy of the game server through the field initializer, because xUnit
 * builds a new class instance for every test, and Dispose stops it. Run launches the player
 * process, pointed either at that server's port or at offline mode. It then feeds a script of
 * semicolon-separated commands. The assertions read the object paths and quoted texts the player
 * printed, using Play.Texts. Saves writes a returning player's saves into a new prefs file before
 * the player starts, and that path is passed in as prefs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// The online screens through the player, against the game server stand-in started in-process on a
/// free loopback port with its seed data.
public class OnlineTests : IDisposable
{
	/// <summary>
	/// Full scene paths as the player prints them: the shared message box, its confirm button, and
	/// the confirm button of the gift-code panel.
	/// </summary>
	const string Box = "UI Root/Camera/MessageBox(Clone)", Ok = Box + "/m_btnOk", CodeOk = "UI Root/UIManage/m_cdkey/m_btnOk";
	readonly GameServer.Server server = GameServer.Server.Start(0, null);

	public void Dispose() { server.Stop(); }

	/// <summary>
	/// The server URL is built from the port the server actually bound, and it ends in a slash; an
	/// offline run gets no server address at all.
	/// </summary>
	Play Run(string commands, string prefs = null, bool offline = false) =>
		offline ? Play.Run(commands, prefs, "--offline") : Play.Run(commands, prefs, "--server", "http://127.0.0.1:" + server.Port + "/");

	/// A returning player's saves, written through the game's own save properties.
	static string Saves(string name, int best, int rank) => Play.Saves(() => {
		PlayerData.name = name;
		PlayerData.hsocre0 = best;
		PlayerData.m_ranknum0 = rank;
	});

	[Fact]
	public void GiftCodeGrantsItsItemsAndRefusesWrongOrUsedCodes()
	{
		// Four redemptions in a row: a first code, a second code, the first code again, then an
		// unknown code; only the first two open the message box.
		Play p = Run("wait 5;click btn_gift;type m_input WELCOME100;click " + CodeOk + ";show;click " + Ok +
			";click btn_gift;type m_input GIFTBOX54;click " + CodeOk + ";show;click " + Ok +
			";click btn_gift;type m_input WELCOME100;click " + CodeOk + ";show UI Root/UIJumpText;wait 3" +
			";click btn_gift;type m_input NOSUCHCODE;click " + CodeOk + ";show UI Root/UIJumpText");
		Assert.Equal(new[] { "获得：钻石x20,金币x500", "获得：钻石x100,金币x20000,飞行x5,护盾x5,双倍金币x5,磁铁x5" },
			Play.Texts(p.Out, "/m_txtContent"));
		// Coins go 1000 (a fresh install) + 500 = 1500, then + 20000 = 21500; diamonds go 0 + 20 =
		// 20, then + 100 = 120.
		Assert.Equal(new[] { "1500", "21500" }, Play.Texts(p.Out, "m_txtCoins"));
		Assert.Equal(new[] { "20", "120" }, Play.Texts(p.Out, "m_txtDiamond"));
		// A reused code and an unknown code get the same refusal text, so the player cannot tell
		// the two cases apart.
		Assert.Equal(new[] { "兑换码无效或已使用", "兑换码无效或已使用" }, Play.Texts(p.Out, "JumpText(Clone)"));
	}

	[Fact]
	public void MailIsListedOpenedClaimedAndTheMailDotFollows()
	{
		const string Dot = "UI Root/UIManage/m_Welcome/mail_pot", Mail = "UI Root/UIManage/m_mail", View = "UI Root/UIManage/mail_viewer";
		// A first start registers a name; the server then holds the welcome mail for the player.
		Play first = Run("wait 5;show " + Dot + ";click btn_game;type m_txtName Mailer-1;click m_btnDefine;wait 0.2");
		// The dot was shown before any name was registered, yet nothing was printed on this first
		// start.
		Assert.Equal("", first.Out);
		// This is appended twice; each time it opens whichever mail is listed first, claims it,
		// and then reprints the list and the dot.
		string open = ";click mail_inst(Clone);show " + View + ";click get_;wait 0.1;show " + Mail + ";show " + Dot;
		// Passing first.Prefs makes this the same registered player, so the welcome mail is
		// waiting for it.
		Play p = Run("wait 5;show " + Dot + ";click btn_mail;wait 0.2;show " + Mail + open + open + ";show UI Root/UIManage/m_txtDiamond",
			first.Prefs);
		// Three titles: both mails on the first list, one left after the first claim, and none
		// after the second.
		Assert.Equal(new[] { "Welcome, runner!", "A gift for you", "A gift for you" }, Play.Texts(p.Out, "mail_inst(Clone)/title_"));
		Assert.Matches("mail_inst\\(Clone\\)/time_out_ \"19:59:5\\d\"", p.Out);
		Assert.Equal(new[] { "Welcome, runner!", "A gift for you" }, Play.Texts(p.Out, "mail_viewer/title_"));
		Assert.Contains(View + "/icon0_ [icon_diamond]\n" + View + "/num0_ \"X20\"", p.Out);
		Assert.Contains(View + "/icon1_ [icon_gift_3]\n" + View + "/num1_ \"X1\"", p.Out);
		// Two of the three dot shows carry a sprite (before the claims and after the first); after
		// the second claim the dot has no image.
		Assert.Equal(2, Regex.Matches(p.Out, Regex.Escape(Dot) + " \\[").Count);
		Assert.Contains(Mail + "/no_mail_", p.Out);
		Assert.Equal("120", Play.Texts(p.Out, "m_txtDiamond").Last());
	}

	[Fact]
	public void NamesAreCheckedAndContestSignUpPaysItsCost()
	{
		const string Name = "m_txtName", Define = "m_btnDefine", Games = "UI Root/UIManage/m_rank/m_pkGame/m_grid/";
		// Three names in turn: one with invalid characters, one already on the server's
		// leaderboard ("Swift-Fox"), and one that is accepted.
		Play p = Run("wait 5;click btn_game;type " + Name + " bad name!;click " + Define + ";show " + Box + ";click " + Ok +
			";type " + Name + " Swift-Fox;click " + Define + ";show " + Box + ";click " + Ok +
			";type " + Name + " Runner-9;click " + Define + ";wait 0.2;show UI Root/UIManage/m_rank/m_Champion;show UI Root/UIManage/m_txtCoins" +
			";click m_btnSignUp;wait 0.2;click UI Root/UIManage/m_rank/m_RankInfo/m_btnClose;wait 0.2" +
			";show UI Root/UIManage/m_rank/m_Champion;show UI Root/UIManage/m_txtCoins" +
			// the rank button's game-select screen: one contest not open yet, the all-player one leads to its sign-up
			";click UI Root/UIManage/m_rank/m_Champion/m_btnClose;click btn_rank;wait 0.2;click " + Games + "Game_Type_UnKnow/m_btnOpen;show " + Box +
			";click " + Ok + ";click " + Games + "Game_Type_AllPk/m_btnOpen;wait 0.2;show UI Root/UIManage/m_rank/m_Champion");
		Assert.Equal(new[] { "名字不合法", "名字已被使用", "暂未开放" }, Play.Texts(p.Out, "m_txtContent"));
		Assert.Equal(new[] { "500" }, Play.Texts(p.Out, "m_Champion/m_txtCost"));
		Assert.Equal(new[] { "已报名", "已报名" }, Play.Texts(p.Out, "m_Champion/m_txtSuccess"));
		// Coins are shown once before the sign-up and once after it: 1000 − 500 (the shown cost) =
		// 500.
		Assert.Equal(new[] { "1000", "500" }, Play.Texts(p.Out, "m_txtCoins"));
	}

	[Fact]
	public void LeaderboardShowsRowsMedalsOwnBestAndRankAndShares()
	{
		const string Board = "UI Root/UIManage/m_rank/m_RankInfo", Row = Board + "/rank_show(Clone)";
		// The saved best score and rank are the values the board must echo in hight_score and
		// first_guy.
		Play p = Run("wait 5;click btn_game;wait 0.2;click m_btnSignUp;wait 0.2;show " + Board + ";click btnShare_;wait 0.5",
			Saves("moonrunner", 12950, 3));
		Assert.Equal(new[] { "Swift-Fox", "小飞侠", "moonrunner", "Dash7", "pinecone", "Jumper-Lee", "nightowl42", "Tumbler" },
			Play.Texts(p.Out, Row + "/name_"));
		Assert.Contains(Row + " [list_bg_top1]\n" + Row + "/name_ \"Swift-Fox\"\n" + Row + "/score_ \"18800\"\n", p.Out);
		Assert.Contains(Row + " [list_bg_top3]\n" + Row + "/name_ \"moonrunner\"", p.Out);
		// Position numbers start at 4, because the first three rows show medal backgrounds instead
		// of a number.
		Assert.Equal(new[] { "4", "5", "6", "7", "8" }, Play.Texts(p.Out, Row + "/pos_"));
		Assert.Equal(new[] { "12950" }, Play.Texts(p.Out, "hight_score"));
		Assert.Equal(new[] { "3" }, Play.Texts(p.Out, "first_guy"));
		Assert.Matches("end_time \"[0-9:]+\"", p.Out);
		// The share button is printed exactly once, since the board is shown once, before the
		// share is clicked.
		Assert.Single(Regex.Matches(p.Out, "btnShare_ \\(click\\)"));
		// The share carries the screenshot taken while the button was hidden.
		Assert.Matches("Social: share to WEIXIN_CIRCLE: 我在排行榜排第3名！ \\[.*/Sceenshot\\.png\\]", p.Err);
	}

	[Fact]
	public void OfflineEachOnlineScreenShowsTheNetworkMessage()
	{
		// The same four screens as the online tests (gift code, mail, game, sign-up), each closed
		// with the confirm button before the next is opened.
		Play p = Run("wait 5;click btn_gift;type m_input WELCOME100;click " + CodeOk + ";show " + Box + ";click " + Ok +
			";click btn_mail;show " + Box + ";click " + Ok +
			";click btn_game;wait 0.2;show " + Box + ";click " + Ok + ";click m_btnSignUp;show " + Box,
			Saves("moonrunner", 0, -1), offline: true);
		// Submitting a request gives the retry text, while opening a screen gives the
		// not-connected text.
		Assert.Equal(new[] { "网络错误，请重试", "网络未连接", "网络错误，请重试", "网络未连接" }, Play.Texts(p.Out, "m_txtContent"));
	}
}
