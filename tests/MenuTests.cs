/*
 * Checks the welcome, actor and shop screens of a new install, and the back key, through scripted
 * runs of the game.
 */
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartShowsWelcomeWithCoinsThenActorsThenShop()
	{
		Play p = Play.Run("wait 5;show;click btn_start;wait 1;show;click m_btnShop;wait 1;show");
		Assert.Contains("UI Root/UIManage/m_Welcome/btn_start (click)", p.Out);
		Assert.Contains("m_txtCoins \"1000\"", p.Out);
		Assert.Contains("m_loginGift/m_daygift0/m_txtNum \"x500\"", p.Out);
		Assert.Contains("m_SelectPlayer/m_txtActorName [text_name_jojo]", p.Out);
		Assert.Contains("m_Shop/m_Item/m_grid/Item_Show(Clone)/m_txtBuy \"600\"", p.Out);
		Assert.Contains("m_Item/m_grid/Item_Show(Clone)/m_num \"x2\"", p.Out);
		Assert.DoesNotContain("Exception", p.Err);
		// Same day, same install: no second login gift, the starter items are not given again.
		Play again = Play.Run("wait 5;show", p.Prefs);
		Assert.Contains("m_txtCoins \"1000\"", again.Out);
		Assert.DoesNotContain("m_loginGift", again.Out);
	}

	[Fact]
	public void BackKeyClosesTheScreenThenAsksToQuit()
	{
		Play p = Play.Run("wait 5;click m_btnGet;wait 1;click btn_settings;wait 1;show UI Root/UIManage/m_setting;"
			+ "key Escape;wait 1;show UI Root/UIManage/m_setting;key Escape;wait 0.5;show UI Root/Camera;click m_btnDefine;show");
		// Only the show before the first Escape printed the settings screen, which proves that
		// Escape closed it.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(p.Out, "m_setting/m_btnClose"));
		Assert.Contains("MessageBox(Clone)/m_btnDefine (click)", p.Out);
		Assert.DoesNotContain("m_Welcome", p.Out);
		// Confirming the quit question logs the quit.
		Assert.Contains("Quit Game", p.Err);
	}
}
