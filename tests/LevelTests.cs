/*
 * Level play is tested by launching a scene, usually with the Level1 setup, and driving it with
 * scripted commands: wait, key, send, set, click and enter. Each test then checks GameManager
 * fields, PlayerPrefs values, which objects are shown and the printed output. Launch starts each
 * test, and Run carries on from the state that the last Launch or Run left behind. The expected
 * numbers below come from these checks: a 120-second level clock, 100 starting coins and 100
 * litres of fuel.
 */
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
    /// <summary>
    /// Expression-bodied, so GameManager.GM is read again on every use and follows whichever
    /// instance the latest launch created.
    /// </summary>
    static GameManager GM => GameManager.GM;

    [Fact]
    public void LoadingALevelPlacesItsObjectsAndShowsTheHud()
    {
        // One second in, the HUD timer reads 119, so a level starts with 120 seconds. No
        // interstitial shows on the first load, but a reload 60 seconds later shows one and sets
        // adTimer back to 0.
        var output = Launch(Level1, "wait 1", "show");
        // Positions print as x,y,z: the tractor starts at the origin and the trailer ten units
        // behind it along z.
        Assert.Equal("0,0,0 0,0,-10", GM.CurrentCar.transform.position + " " + GM.Remork.transform.position);
        Assert.Equal("21,0,50", GameObject.Find("ParkPosition(Clone)").transform.position.ToString());
        Assert.Same(GM.currentParkPrefab.transform, ArrowGuide.ParkPosition);
        Assert.True(Shown("LevelStatic3(Clone)") && Shown("Arrow(Clone)") && Shown("HUD") && !Shown("Menu"));
        Assert.Contains("analytics: screen Level ID = 1 | Car Model ID = 0 | Control Type = 1", output);
        Assert.Contains("TimeText: 119", output);
        Assert.Contains("LevelInfoText: LEVEL 1", output);
        Assert.DoesNotContain("interstitial shown", output);
        Assert.Contains("ad: interstitial shown", Run("wait 60", "send GameManager LoadLevel"));
        Assert.Equal(0, GM.adTimer);
    }

    [Fact]
    public void FuelDropsWithDistanceAndIsBoughtWhenEmpty()
    {
        // A velocity of 20 held for 3 seconds lowers fuel from 100 to 96, and the fuel bar slides
        // to x = -5.98 with it.
        var output = Launch(Level1, "set Tractor1 Rigidbody.velocity 0,0,20", "wait 3", "show");
        Assert.Contains("FuelText: 96L", output);
        Assert.Equal(-5.98f, GM.FuelBarProgress.anchoredPosition.x, 0.01f);
        // After key Y and 1.1 seconds, the gauge reads EMPTY, timeScale drops to 0 and the
        // out-of-fuel screen opens.
        output = Run("key Y", "wait 1.1", "show");
        Assert.Contains("FuelText: EMPTY", output);
        Assert.Contains("timeScale: 0", output);
        Assert.Contains("FuelScreenText: OUT OF FUEL", output);
        // Buying fuel refills it to 100 and takes 30 of the 100 starting coins, leaving 70. The
        // tap-to-resume screen comes next, and the bar returns to x = 0.
        output = Run("click BuyFuelButton", "show");
        Assert.Contains("FuelText: 100L", output);
        Assert.Contains("CoinBarText: 70", output);
        Assert.Contains("ResumeText: TAP TO RESUME", output);
        Assert.Equal(0, GM.FuelBarProgress.anchoredPosition.x);
    }

    [Fact]
    public void FuelBelowThirtyCoinsIsGreyedOutAndAnAdOrJFillsIt()
    {
        // With zero coins, only the grey buy button shows. The ad button still refills the tank.
        Launch(Level1, "send GameManager ZeroCoin", "key Y", "wait 1.1");
        Assert.True(Shown("BuyFuelGrey") && !Shown("BuyFuelButton"));
        Assert.Contains("ad: rewarded video shown", Run("click AdFuelButton"));
        Assert.Equal(100, GM.CurrentFuel);
        // Key J also refills an empty tank, and coins stay at 0, so it costs nothing.
        Run("send GameManager ResumeButton", "key Y", "wait 1.1", "key J");
        Assert.Equal(100, GM.CurrentFuel);
        Assert.Equal(0, PlayerPrefs.GetInt("playerCoin"));
        // Once coins are given back, the normal buy button returns in place of the grey one.
        Run("send GameManager GivePlayerCoin", "send GameManager ResumeButton", "key Y", "wait 1.1");
        Assert.True(Shown("BuyFuelButton") && !Shown("BuyFuelGrey"));
    }

    [Fact]
    public void TimerCountsDownWithItsFill()
    {
        // After 30 seconds, 120 - 30 = 90 seconds remain, and the fill is 90 / 120 = 0.75.
        Launch(Level1, "wait 30");
        Assert.Equal(90, GM.currentLevelTime);
        Assert.Equal(0.75f, GM.img_LevelTime.fillAmount);
    }

    [Theory]
    [InlineData(true, 21, true)]
    [InlineData(true, 130, false)]
    [InlineData(false, 21, false)]
    public void TimeOutOffersExtraTimeOnceOnlyWhenHitchedNearTheSpot(bool hitched, float x, bool offered)
    {
        // The spot's centre is at x = 21, so x = 130 is far from it, and an unhitched trailer is
        // never offered extra time. Setting the clock to 1 and waiting 1.1 seconds runs it out.
        // Buying sets the clock to 20 and costs 50 of the 100 coins. A second time-out then goes
        // straight to the fail screen with the time icon.
        Launch(Level1, hitched ? Hitch : "wait 0", "set Remork Transform.position " + x + ",0,40", "wait 0.1", "set GameManager GameManager.currentLevelTime 1", "wait 1.1");
        Assert.Equal(offered, Shown("TimeOutScreen"));
        Assert.Equal(!offered, Shown("FailScreen/TimeIcon"));
        if (!offered) return;
        Run("send GameManager BuyExtraTime");
        Assert.Equal(20, GM.currentLevelTime);
        Assert.Equal(50, PlayerPrefs.GetInt("playerCoin"));
        Run("set GameManager GameManager.currentLevelTime 1", "wait 1.1");
        Assert.True(Shown("FailScreen/TimeIcon"));
    }

    [Fact]
    public void ExtraTimeNeedsFiftyCoinsOrAnAd()
    {
        // With no coins, buying extra time does nothing and the clock stays at 0. Watching the ad
        // grants the same 20 seconds and closes the time-out screen.
        Launch(Level1, Hitch, "send GameManager ZeroCoin", "set GameManager GameManager.currentLevelTime 1", "wait 1.1", "send GameManager BuyExtraTime");
        Assert.True(Shown("BuyTimeGrey") && !Shown("BuyTimeButton"));
        Assert.Equal(0, GM.currentLevelTime);
        Assert.Contains("ad: rewarded video shown", Run("send GameManager WatchAdForTime"));
        Assert.Equal(20, GM.currentLevelTime);
        Assert.False(Shown("TimeOutScreen"));
    }

    [Theory]
    [InlineData(0, 0, true)]
    [InlineData(60, 0, true)]
    [InlineData(61, 0, false)]
    [InlineData(0, 300, true)]
    [InlineData(0, 299, false)]
    [InlineData(355, 5, true)]
    public void HitchAcceptsSixtyDegreesEitherWayAcrossNorth(float trailerYaw, float tractorYaw, bool hitched)
    {
        // Yaws are compared across north. Trailer 0 with tractor 300 is 60 degrees apart and
        // hitches, while 299 is 61 apart and fails. Trailer 355 with tractor 5 is only 10 degrees
        // apart.
        Launch(Level1, "set Remork Transform.rotation 0," + trailerYaw + ",0", "set Tractor1 Transform.rotation 0," + tractorYaw + ",0", Hitch);
        Assert.Equal(hitched, RemorkConnection.RConnection.connection);
    }

    [Fact]
    public void HitchSnapsTheTrailerOnAndODetachesIt()
    {
        // Hitching moves the trailer from z = -10 to -4, zeroes the suspension and hides the
        // stand, front wheel colliders and trailer arrow. It also sets the camera distance to 20.
        // Key O undoes the hitch, shows the stand and sets the camera height to 25.
        var output = Launch(Level1, Hitch);
        Assert.Equal("0,0,-4", GM.Remork.transform.position.ToString());
        Assert.Equal(0, GM.RomorkWheelCollider_L.suspensionDistance);
        Assert.False(Shown("Remork/Destek") || Shown("Remork/FrontWheelColliders") || GM.remorkArrowPrefab);
        Assert.True(Shown("RemorkHook") && Shown("RomorkLoads(Clone)"));
        Assert.Equal(20, SmoothFollow.SF.distance);
        Assert.Contains("sound Remork: attached", output);
        Run("key O");
        Assert.False(RemorkConnection.RConnection.connection || Shown("RemorkHook"));
        Assert.True(Shown("Destek"));
        Assert.Equal(25, SmoothFollow.SF.height);
    }

    [Theory]
    [InlineData(21, 51.5f, 0, true)]
    [InlineData(21, 51.6f, 0, false)]
    [InlineData(21, 50, 10, true)]
    [InlineData(21, 50, 11, false)]
    [InlineData(21, 50, 350, true)]
    [InlineData(21, 50, 349, false)]
    public void ParkingNeedsOneAndAHalfUnitsAndTenDegrees(float x, float z, float yaw, bool parked)
    {
        // The spot's centre is 21,0,50. A z of 51.5 is 1.5 units off and parks, while 51.6 does
        // not. Yaw 10 and 350 (that is, -10) park, while 11 and 349 do not. The blue border
        // follows the parked state.
        Launch(Level1, Hitch, "set Remork Transform.rotation 0," + yaw + ",0", $"set Remork Transform.position {x},0,{z}", "wait 0.1");
        Assert.Equal(parked, RemorkPark.RP.parking);
        Assert.Equal(parked, Shown("ParkPosition(Clone)/BlueBorder"));
    }

    [Fact]
    public void LeavingTheSpotTurnsItGreenAndLOpensSuccess()
    {
        // Moving the trailer to z = 47, 3 units off the spot, ends parking and turns the border
        // green. Key L then opens the success screen.
        Launch(Level1, Hitch, Park, "wait 0.1", "set Remork Transform.position 21,0,47", "wait 0.1");
        Assert.False(RemorkPark.RP.parking);
        Assert.True(Shown("ParkPosition(Clone)/GreenBorder") && !Shown("ParkPosition(Clone)/BlueBorder"));
        Run("key L");
        Assert.True(Shown("SuccessScreen"));
    }

    [Fact]
    public void EightLoadsDeliveredWhileParkedOpenTheSuccessScreen()
    {
        // Load1 enters before Park. Success stays closed after Load8 and opens on Load9, so eight
        // entries made while parked, Load2 to Load9, are needed.
        Launch(Level1, Hitch, "enter Load1 ParkPosition(Clone)", Park, "wait 0.1");
        for (int i = 2; i <= 8; i++) Run($"enter Load{i} ParkPosition(Clone)");
        Assert.False(Shown("SuccessScreen"));
        Assert.Contains("SuccessTitle: LEVEL 1 SUCCESSFUL", Run("enter Load9 ParkPosition(Clone)", "show"));
    }

    [Fact]
    public void TheTwelfthDroppedLoadOpensCargoDamaged()
    {
        Launch(Level1, Hitch);
        // Eleven loads can fall onto the terrain without a fail screen. The twelfth opens it with
        // the load icon.
        for (int i = 1; i <= 11; i++) Run($"enter Load{i} Terrain");
        Assert.False(Shown("FailScreen"));
        Assert.Contains("FailText: CARGO DAMAGED!", Run("enter Load12 Terrain", "show"));
        Assert.True(Shown("LoadIcon"));
    }

    [Fact]
    public void TheExtraTrailerLoadShowsFromLevelFive()
    {
        Launch(Level1, "wait 0.1", "send GameManager AddRomrkLoad");
        Assert.False(Shown("Remork/ExtraLoad1"));
        // Key U opens every level (see MenuTests), so GetLevelID can pick level 5. There only
        // ExtraLoad1 shows, and going back to level 1 hides it again.
        Run("key U", "send GameManager GetLevelID 5", "wait 0.1", "send GameManager AddRomrkLoad");
        Assert.True(Shown("ExtraLoad1") && !Shown("Remork/ExtraLoad2"));
        Run("send GameManager GetLevelID 1", "wait 0.1", "send GameManager AddRomrkLoad");
        Assert.False(Shown("Remork/ExtraLoad1"));
    }

    [Theory]
    [InlineData(15, 3, 20, 10)]
    [InlineData(7, 2, 15, 7)]
    [InlineData(3, 1, 10, 5)]
    public void RankAndCoinsComeFromTimeLeftAndHalveOnARepeat(float timeLeft, int stars, int coins, int repeatCoins)
    {
        // 15 seconds left gives 3 stars and 20 coins, 7 seconds gives 2 and 15, and 3 seconds
        // gives 1 and 10. A repeat pays half, rounded down: 15 gives 7. Level 2's status becomes
        // 4. Coins then total 100 plus both payouts, for example 100 + 20 + 10 = 130.
        string finish = "set GameManager GameManager.currentLevelTime " + timeLeft;
        Launch(Level1, finish, "key L");
        Assert.Equal(new[] { stars, coins, 4 }, new[] { PlayerPrefs.GetInt("LevelStatus1"), GM.EarnedCoin, PlayerPrefs.GetInt("LevelStatus2") });
        Assert.Equal(stars, MenuManager.MM.Stars.Count(s => s.activeSelf));
        Run("send GameManager LoadLevel", finish, "key L");
        Assert.Equal(new[] { repeatCoins, 100 + coins + repeatCoins }, new[] { GM.EarnedCoin, PlayerPrefs.GetInt("playerCoin") });
    }

    [Fact]
    public void SuccessCountsTheCoinsUpThenShowsTheButtons()
    {
        // Three seconds into the count, the earned text reads "+ 18". The total settles at 120,
        // the 100 starting coins plus 20, and only then do the three buttons appear.
        Launch(Level1, "key L", "wait 3");
        Assert.Equal("+ 18", MenuManager.MM.txt_EarnedCoin.text);
        Assert.False(Shown("SuccessNextButton"));
        Assert.Contains("SuccessCoinText: 120", Run("wait 40", "show"));
        Assert.True(Shown("SuccessNextButton") && Shown("SuccessRetryButton") && Shown("SuccessMenuButton"));
    }

    [Fact]
    public void RateUsAsksAfterLevelFiveUntilRatedOrDeclined()
    {
        // Finishing level 6 opens Rate Us and stops time. Maybe Later lets it ask again next time.
        // Rating or Don't Ask Again stops it from asking, and the second Launch checks that last
        // path from a fresh start.
        Launch("key U", "send GameManager GetLevelID 6", "key L");
        Assert.True(Shown("RateUsScreen"));
        Assert.Equal(0, Time.timeScale);
        Run("send MenuManager MaybeLater", "send GameManager LoadLevel", "key L");
        Assert.True(Shown("RateUsScreen"));
        Assert.Contains("open market://details?id=APP_PACKAGE_ID", Run("send MenuManager RateUsPopUp"));
        Run("send GameManager LoadLevel", "key L");
        Assert.False(Shown("RateUsScreen"));
        Launch("key U", "send GameManager GetLevelID 6", "key L", "send MenuManager DontAskAgain", "send GameManager LoadLevel", "key L");
        Assert.False(Shown("RateUsScreen"));
    }

    [Fact]
    public void FailScreensShowTheirIconAndButtonsAfterTheAdWait()
    {
        // A crash fail shows its icon and menu button at once. After a reload with adTimer past
        // 60, the fail buttons stay hidden until the interstitial runs about 2 seconds later.
        Launch(Level1, "send MenuManager OpenCrashFail");
        Assert.True(Shown("CrashIcon") && !Shown("TimeIcon") && Shown("FailMenuButton"));
        Run("send GameManager LoadLevel", "set GameManager GameManager.adTimer 61", "send GameManager LoadCounterUpdate");
        Assert.Equal("CRASH!", MenuManager.MM.txt_FailScreenDescription.text);
        Assert.False(Shown("FailMenuButton") || Shown("FailRetryButton"));
        Assert.Contains("ad: interstitial shown", Run("wait 2.1"));
        Assert.True(Shown("FailMenuButton") && Shown("FailRetryButton"));
    }

    [Fact]
    public void NextLevelRetryAndMenuAndNoLevelPastFiftyNine()
    {
        // Next Level advances to level 2, and retrying from a fail keeps level 2. Asking for the
        // level after 59 returns to the menu instead.
        Launch(Level1, "key L", "send GameManager LoadNextLevel");
        Assert.Equal(2, GM.LevelID);
        Assert.False(Shown("SuccessScreen"));
        Run("send MenuManager OpenCrashFail", "send GameManager LoadLevel");
        Assert.Equal(2, GM.LevelID);
        Assert.False(Shown("FailScreen"));
        Run("key U", "send GameManager GetLevelID 59", "send GameManager LoadNextLevel");
        Assert.True(Shown("Menu") && !Shown("HUD"));
        Assert.False(GM.inGame);
    }

    [Fact]
    public void PauseMenuStopsTimeAndTheResumeScreenFollowsARefill()
    {
        // While paused, the timer holds at 119 through two seconds of waiting. Key J with the menu
        // toggled off opens the resume screen with time still stopped, and Resume sets timeScale
        // back to 1.
        var output = Launch(Level1, "send GameManager OpenInGameMenu", "wait 2", "show");
        Assert.Contains("PausedText: PAUSED", output);
        Assert.Equal(119, GM.currentLevelTime);
        Run("send GameManager OpenInGameMenu", "key J");
        Assert.True(Shown("ResumeScreen") && !Shown("InGameMenu"));
        Assert.Equal(0, Time.timeScale);
        Run("send GameManager ResumeButton");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("ResumeScreen"));
    }
}
