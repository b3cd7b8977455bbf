using Xunit;

public class StartTests : GameRun
{
    [Fact]
    public void TitleShowsAfterLogo()
    {
        string t_output = Start();

        Assert.Contains("MainScene", t_output);
        Assert.Contains("touchScreen", t_output);
    }
}
