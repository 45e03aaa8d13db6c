/*
 * Main-menu tests launch with no level loaded and drive the garage, level page, settings,
 * language, test keys and modal windows through Play commands. They check printed text,
 * PlayerPrefs, AudioListener.volume and which objects show. Two tests also copy a singleton and
 * check that the first instance stays the live one.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstLaunchOpensTwoLevelsWithCoinsFuelAndDefaultSettings()
    {
        // A first launch gives 100 coins, status 4 for levels 0 and 1, status 0 (locked) for level
        // 2, a full tank and volume 1.
        var output = Play.Launch("show");
        Assert.Contains("GaragePageTitle: GARAGE", output);
        Assert.Contains("CoinText: 100", output);
        Assert.Contains("Tractor1: control type 1", output);
        Assert.Equal(new[] { 4, 4, 0 }, new[] { 0, 1, 2 }.Select(i => PlayerPrefs.GetInt("LevelStatus" + i)));
        Assert.Equal(100, GameManager.GM.CurrentFuel);
        Assert.Equal(1f, AudioListener.volume);
        Assert.False(Play.Shown("HUD"));
        var first = GameManager.GM;
        // Copying the GameManager object leaves the first instance alive and still registered as
        // GameManager.GM.
        GameObject.Instantiate(GameObject.Find("GameManager"), Vector3.zero, Quaternion.identity);
        Assert.True(first && GameManager.GM == first);
    }

    [Fact]
    public void ProgressLastsBetweenLaunches()
    {
        // The saved prefs file is deleted before and after, so the test starts from nothing and
        // leaves nothing behind. The second Start still sees the coins and the muted volume from
        // the first.
        File.Delete(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
        Play.Start("key U", "send MenuManager ChangeAudioSettings");
        var output = Play.Start("show", "send MenuManager OpenSettingsPage");
        File.Delete(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
        Assert.Contains("CoinText: 200", output);
        Assert.Contains("menuSFX0, volume 0", output);
        // Key T leaves 550 coins here, starting from 100, and also below from 230, so it sets the
        // total rather than adding. A scene reload keeps it.
        Play.Launch("key T");
        Scene.Load();
        Assert.Contains("CoinText: 550", Play.Run("wait 0.02", "show"));
    }

    [Fact]
    public void GarageCyclesTheTractorsBothWays()
    {
        // There are two tractors: Next from Tractor2 wraps to Tractor1, and Previous from Tractor1
        // wraps back to Tractor2.
        var output = Play.Launch("send MenuManager NextCar", "show");
        Assert.Contains("GarageDescription: Case IH Magnum 215", output);
        Assert.Equal("Tractor2", GameManager.GM.CurrentCar.name);
        Assert.True(Play.Shown("GarageTractor2") && !Play.Shown("GarageTractor1"));
        Play.Run("send MenuManager NextCar");
        Assert.Equal("Tractor1", GameManager.GM.CurrentCar.name);
        Play.Run("send MenuManager PreviousCar");
        Assert.Equal("Tractor2", GameManager.GM.CurrentCar.name);
    }

    [Fact]
    public void PagesTurnWithTheirTitlesAndStopAtTheLast()
    {
        // On the last page, a further NextPage only plays menuSFX9, and the Next button stays
        // hidden.
        var output = Play.Launch("send MenuManager NextPage", "wait 0.1", "show", "send MenuManager NextPage");
        Assert.Contains("LevelPageTitle: SELECT LEVEL", output);
        Assert.EndsWith("sound MenuManager: menuSFX9, volume 1\n", output);
        Assert.True(Play.Shown("PlayButton") && Play.Shown("PreviousButton") && !Play.Shown("NextButton"));
        Play.Run("send MenuManager PreviousPage");
        Assert.True(Play.Shown("GaragePageTitle") && Play.Shown("NextButton") && !Play.Shown("PreviousButton"));
    }

    [Fact]
    public void LevelButtonsShowStatusesLoadOpenLevelsAndRefuseLockedOnes()
    {
        // Level 1 shows sprite levelStatus4 and level 2 shows levelStatus0. Clicking the locked
        // level plays gameSFX2 and does not start play.
        var output = Play.Launch("send MenuManager NextPage", "get Level1Button Image.sprite", "get Level2Button Image.sprite", "click Level2Button");
        Assert.Contains("Image.sprite = levelStatus4", output);
        Assert.Contains("Image.sprite = levelStatus0", output);
        Assert.EndsWith("sound GameManager: gameSFX2, volume 1\n", output);
        Assert.False(GameManager.GM.inGame);
        Play.Run("click Level1Button");
        Assert.True(GameManager.GM.inGame);
        Assert.Equal(1, GameManager.GM.LevelID);
    }

    [Fact]
    public void PlayButtonLoadsTheLastLevelPlayed()
    {
        Play.Launch("send MenuManager PlayButton");
        Assert.Equal(1, GameManager.GM.LevelID);
        // After finishing level 1 and returning to the menu, Play opens level 2.
        var output = Play.Run("key L", "send MenuManager OpenMenu", "send MenuManager PlayButton", "show");
        Assert.Contains("LevelInfoText: LEVEL 2", output);
    }

    [Fact]
    public void SettingsCycleControlTypesAndVolumeStepsAndKeepThem()
    {
        var output = Play.Launch("send MenuManager OpenSettingsPage", "send MenuManager ChangeControlSettings", "send MenuManager ChangeControlSettings", "send MenuManager ChangeControlSettings");
        // Starting from type 1, three presses give 3, 2 and then 1 again.
        Assert.Contains("control type 3\n> send MenuManager ChangeControlSettings\nsound MenuManager: menuSFX8, volume 1\nTractor1: control type 2\n> send MenuManager ChangeControlSettings\nsound MenuManager: menuSFX8, volume 1\nTractor1: control type 1", output);
        // Volume runs in steps of 0.2 and wraps from 1 to 0, so six presses starting from 1 visit
        // 0, 0.2 and on back to 1.
        foreach (var volume in new[] { 0, 0.2f, 0.4f, 0.6f, 0.8f, 1 })
        {
            Play.Run("send MenuManager ChangeAudioSettings");
            Assert.Equal(volume, AudioListener.volume);
        }
        Play.Run("send MenuManager ChangeAudioSettings", "send MenuManager ChangeControlSettings", "send MenuManager ChangeLanguageSettings");
        Assert.Equal("language1", MenuManager.MM.LanguageSettingsButton.image.overrideSprite.name);
        // After one more audio and control press, the stored icons are 2 and 0. Defaults restore 1
        // and 5 and language0, and the settings page ends closed.
        Assert.Equal(new[] { 2, 0 }, new[] { PlayerPrefs.GetInt("ControlSettingsIcon"), PlayerPrefs.GetInt("AudioSettingsIcon") });
        Play.Run("send MenuManager DefaultSettings", "send MenuManager OpenSettingsPage");
        Assert.Equal(new[] { 1, 5 }, new[] { PlayerPrefs.GetInt("ControlSettingsIcon"), PlayerPrefs.GetInt("AudioSettingsIcon") });
        Assert.Equal("language0", MenuManager.MM.LanguageSettingsButton.image.overrideSprite.name);
        Assert.False(Play.Shown("SettingsPage"));
    }

    [Fact]
    public void LanguageSwitchesTheLevelPageBetweenEnglishAndTurkish()
    {
        // Switching the language turns the level page Turkish, and a second switch brings back
        // English.
        var output = Play.Launch("send MenuManager NextPage", "send Language ChangeLanguage", "show");
        Assert.Contains("LevelPageTitle: BÖLÜM SEÇ", output);
        Assert.Contains("PlayText: OYNA", output);
        Assert.Contains("BackText: GERİ", Play.Run("show"));
        Assert.Contains("PlayText: PLAY", Play.Run("send Language ChangeLanguage", "show"));
    }

    [Fact]
    public void TestKeysAndCoinButtonsChangeProgressAndCoins()
    {
        Play.Launch("key U");
        // Key U sets status 3 for every level checked, from 0 to 60.
        Assert.All(new[] { 0, 30, 59, 60 }, i => Assert.Equal(3, PlayerPrefs.GetInt("LevelStatus" + i)));
        // Watching the ad takes 100 coins to 230.
        Assert.Contains("CoinText: 230", Play.Run("send GameManager WatchUnityAds", "show"));
        Assert.Contains("CoinText: 550", Play.Run("key T", "show"));
        Play.Run("key K");
        // Key K resets progress: level 0 back to status 4, level 1 to 0, OneTime to 0 and coins to
        // 20.
        Assert.Equal(new[] { 4, 0, 0, 20 }, new[] { PlayerPrefs.GetInt("LevelStatus0"), PlayerPrefs.GetInt("LevelStatus1"), PlayerPrefs.GetInt("OneTime"), PlayerPrefs.GetInt("playerCoin") });
        Play.Run("send GameManager GivePlayerCoin");
        Assert.Equal(1000, PlayerPrefs.GetInt("playerCoin"));
        Play.Run("send GameManager ZeroCoin");
        Assert.Equal(0, PlayerPrefs.GetInt("playerCoin"));
        Play.Run("key RightArrow");
        // One RightArrow puts the car at x = -100. Then Right, Left, Left ends at x = 100.
        Assert.Equal(-100, GameManager.GM.CurrentCar.transform.position.x);
        Play.Run("key RightArrow", "key LeftArrow", "key LeftArrow");
        Assert.Equal(100, GameManager.GM.CurrentCar.transform.position.x);
    }

    [Fact]
    public void ModalWindowsShowTheirTextsAndLayouts()
    {
        Assert.Contains("ModalTitle: WELCOME!", Play.Launch("send Modal WelcomeModal", "show"));
        Play.Run("send Modal TwoButtonModal");
        Assert.True(Play.Shown("ModalBuyButton") && Play.Shown("ModalAdButton") && !Play.Shown("ModalButton"));
        // The default modal shows the single button and hides the buy and ad buttons. Level Is
        // Locked plays alert0.
        var output = Play.Run("send Modal CrashModal", "send Modal DefaultModal", "show", "send Modal LevelIsLocked");
        Assert.Contains("ModalTitle: YOU CRASHED", output);
        Assert.True(Play.Shown("ModalButton") && !Play.Shown("ModalBuyButton") && !Play.Shown("ModalAdButton"));
        Assert.EndsWith("sound Modal: alert0, volume 1\n", output);
        Play.Run("send Modal CloseModalWindow");
        Assert.False(Play.Shown("ModalWindow"));
        var first = Modal.MDL;
        // The copied Modal leaves the first as Modal.MDL, and no active object named Modal(Clone)
        // remains.
        GameObject.Instantiate(first.gameObject, Vector3.zero, Quaternion.identity);
        Assert.True(first && Modal.MDL == first && GameObject.Find("Modal(Clone)") == null);
    }
}
