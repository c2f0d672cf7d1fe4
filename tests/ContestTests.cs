using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// A run started from a contest: at death the score goes to the server stand-in and the revive
/// screen shows the top score and the place to rise to.
public class ContestTests : IDisposable
{
	readonly GameServer.Server server = GameServer.Server.Start(0, null);

	public void Dispose() { server.Stop(); }

	[Fact]
	public void ContestRunPostsTheScoreAndTheReviveScreenShowsTheRank()
	{
		const string Relive = "UI Root/UIPlayManage/m_relive/";
		string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
		File.WriteAllText(prefs, "i\tnewhandguide\t0\n");
		Play p = Play.Run("wait 5;click btn_game;type m_txtName Runner-9;click m_btnDefine;wait 0.2;click m_btnSignUp;wait 0.2;click start_game;"
			+ "wait 1;click m_btnGameStart;wait 1;click m_btnStart;wait 10;hit Obstacle;hit Obstacle;hit Obstacle;wait 2;show " + Relive,
			prefs, "--server", "http://127.0.0.1:" + server.Port + "/");
		int score = int.Parse(Regex.Match(p.Out, "m_txtCurScore \"[^0-9]*(\\d+)\"").Groups[1].Value);
		// The seeded board: the top score is 18800 and the last place (8th) has 2500.
		Assert.Contains(Relive + "m_txtFirstScore \"18800\"", p.Out);
		Assert.Contains(Relive + "m_txtNeedScore \"还差" + (2501 - score) + "分\"", p.Out);
		Assert.Contains(Relive + "m_txtRiseTo \"即可升至第8名\"", p.Out);
	}
}
