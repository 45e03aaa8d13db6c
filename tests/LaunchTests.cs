using Xunit;

public class LaunchTests
{
    [Fact]
    public void FirstLaunchShowsTheGarageWithItsCoins()
    {
        var screen = Play.Launch("show");
        Assert.Contains("GaragePageTitle: GARAGE", screen);
        Assert.Contains("CoinText: 100", screen);
    }
}
