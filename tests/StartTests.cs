/*
 * Runs the scripted start and checks that Err reports loading UIPlayerSelect.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void SplashFadesIntoLoadingWhichAsksForTheMenu()
	{
		Play p = Play.Run("wait 3;show");
		Assert.Contains("loading scene:UIPlayerSelect", p.Err);
	}
}
