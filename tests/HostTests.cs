using Xunit;

public class HostTests
{
    [Fact]
    public void HostShowsTheMainMenuAndAnswersCommands()
    {
        Play.Begin();
        Assert.Contains("scene 01_main\nlayer 8: BUTTON_START\n", Host.Run("show"));
        Assert.Equal("unknown command: jump", Host.Run("jump"));
        Assert.Equal("not on screen: LEVEL_0", Host.Run("tap LEVEL_0"));
        Assert.Equal("bad command: drag BACK", Host.Run("drag BACK"));
        Assert.Contains("LOCATION_0", Play.Run("tap BUTTON_START", "show"));
        Assert.Null(Host.Run("quit"));
    }
}
