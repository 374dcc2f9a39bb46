using Xunit;

public class StartTest : GameTest
{
    [Fact]
    public void BootsToTheHomeScreenWithTheDailyPanel()
    {
        Boot();
        string screen = Play("wait 6", "show");
        Assert.StartsWith("scene: start", screen);
        Assert.Contains("[ViewStart]", screen);
    }
}
