using Xunit;

public class SmokeTests
{
	[Fact]
	public void MenuStarts()
	{
		string o = Play.Run("Menu", "show Canvas");
		Assert.Contains("New game", o);
	}
}
