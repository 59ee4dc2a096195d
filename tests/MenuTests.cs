/*
 * Drives the MainMenu scene through the GameTest helpers. Start loads the menu, optionally offline
 * and optionally with a setup callback that seeds PlayerPrefs or scene fields before the checks
 * run. Presses on menu buttons are then checked against PlayerPrefs, animator states, label text,
 * the shared materials in Scenes and the log of Social and Advertisement calls. Several tests go
 * on into Level1 and back, or call Restart, to show that saved settings, the music player and the
 * ad tracker outlast a scene change.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu, through the MainMenu scene that the example builds.
/// </summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Reads the saved coin count from PlayerPrefs, not the on-screen label.
    /// </summary>
    static int Coins
    {
        get { return PlayerPrefs.GetInt("Coins"); }
    }

    [Fact]
    public void StartGameLoadsLevel1()
    {
        Start();
        Press("StartGame");
        Assert.Equal("Level1", Scene);
    }

    [Fact]
    public void NextSceneButtonLoadsLevel1()
    {
        Start();
        Press("LoadNextScene");
        Assert.Equal("Level1", Scene);
    }

    [Fact]
    public void ShopOpensAndCloses()
    {
        Start();
        Press("Shop");
        Assert.Equal("Shop_In", StateOf("MainMenuController/aShopScreen"));
        Press("btSaveClose");
        Assert.Equal("Shop_Out", StateOf("MainMenuController/aShopScreen"));
    }

    [Fact]
    public void SettingsOpenAndClose()
    {
        Start();
        Press("btSettings");
        Assert.Equal("SettingsIn", StateOf("Settings"));
        Press("btSaveAndClose");
        Assert.Equal("Close", StateOf("Settings"));
    }

    [Fact]
    public void AchievementsAndLeaderboardOpenWhenSignedIn()
    {
        Start();
        Press("Achievements");
        Press("Leaderboard");
        Assert.Contains("Social: ShowAchievementsUI", Log.ToString());
        Assert.Contains("ShowLeaderboardUI YOUR_LEADERBOARD_ID", Log.ToString());
        Assert.Equal("", TextOf("MainMenuController/tMessage"));
    }

    [Fact]
    public void SignedOutMenuGivesTheMessageAndReportsNothing()
    {
        Start(offline: true);
        // Signing in fails at start-up, and that sets one message; pressing a social button sets a
        // different, longer one.
        Assert.Equal("Could not Connect to Google Play Services.", TextOf("MainMenuController/tMessage"));
        foreach (string button in new[] { "Achievements", "Leaderboard" })
        {
            // Clearing the animator state before each press makes sure that MessageIn comes from
            // this button and not the one before.
            Get("MainMenuController/aMessage").GetComponent<Animator>().state = "";
            Press(button);
            Assert.Equal("Could not connect to Google Play Services, please check your internet connection", TextOf("MainMenuController/tMessage"));
            Assert.Equal("MessageIn", StateOf("MainMenuController/aMessage"));
        }
        Assert.DoesNotContain("ShowAchievementsUI", Log.ToString());
        Assert.DoesNotContain("ShowLeaderboardUI", Log.ToString());
        Assert.DoesNotContain("ReportScore", Log.ToString());
    }

    // DataHelper and the menu sign in at start; ReConnectToGooglePlay tries again.
    [Fact]
    public void SignInAtStartAndReconnect()
    {
        Start(offline: true);
        Assert.False(Social.localUser.authenticated);
        Assert.Contains("Checked Google and couldnt sign in", Log.ToString());
        // With the engine back online, a Reconnect press signs in without reloading the scene.
        Engine.Offline = false;
        Press("Reconnect");
        Assert.True(Social.localUser.authenticated);
    }

    [Fact]
    public void HighScoreShownRatedAndReported()
    {
        Start();
        // With no high score saved, the menu shows 0 in the Bad band; 1200 is in the Good band and
        // is reported to the leaderboard at load.
        Assert.Equal("Your Score: 0", TextOf("MainMenuController/tHighScore"));
        Assert.Equal("Bad", StateOf("MainMenuController/aHighScore"));
        Start(() => PlayerPrefs.SetFloat("HighScore", 1200f));
        Assert.Equal("Your Score: 1200", TextOf("MainMenuController/tHighScore"));
        Assert.Equal("Good", StateOf("MainMenuController/aHighScore"));
        Assert.Contains("Social: ReportScore 1200 to YOUR_LEADERBOARD_ID", Log.ToString());
    }

    // The tracker counts the ad; the countdown runs on across a game and the button comes back when it ends.
    [Fact]
    public void RewardAdGivesCoinsThenCoolsDown()
    {
        Start();
        Press("FreeCoins");
        // One frame lets the ad result take effect before coins and counters are read.
        Engine.Frame();
        Assert.Equal(100, Coins);
        Assert.Equal("100", TextOf("MainMenuController/tCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("NumberOfAddsWatched"));
        Assert.False(Get("MainMenuController/FreeCoins").GetComponent<Button>().interactable);
        // The countdown label starts at 0:59.
        Assert.StartsWith("0:59", TextOf("MainMenuController/CoinCountdown/FreeCoinCountdown"));
        Press("StartGame");
        Engine.Wait(61f);
        Press("btMainMenu");
        Engine.Wait(3f);
        // After about 64 seconds away in a game, the button is still disabled; it is usable again
        // by about 124 seconds.
        Assert.False(Get("MainMenuController/FreeCoins").GetComponent<Button>().interactable);
        Engine.Wait(60f);
        Assert.True(Get("MainMenuController/FreeCoins").GetComponent<Button>().interactable);
    }

    [Fact]
    public void SkippedRewardAdGivesNoCoins()
    {
        Start();
        // A skipped ad still counts as watched, but it gives no coins and does not start the
        // cooldown.
        Advertisement.Result = ShowResult.Skipped;
        Press("FreeCoins");
        Engine.Frame();
        Assert.Equal(0, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("NumberOfAddsWatched"));
        Assert.True(Get("MainMenuController/FreeCoins").GetComponent<Button>().interactable);
    }

    [Fact]
    public void EquippedSkinAndBackgroundRestoredAtMenuLoad()
    {
        Start(() =>
        {
            PlayerPrefs.SetInt("EquipedTarget", 1);
            PlayerPrefs.SetInt("EquipedBackground", 1);
        });
        // Index 1 of the saved choices restores the second target texture and the blue background,
        // whose blue channel is 0.9.
        Assert.Same(Scenes.TargetTextures[1], Scenes.TargetMaterial.mainTexture);
        Assert.Equal(0.9f, Scenes.BackgroundMaterial.color.b);
    }

    [Fact]
    public void BuyingASkinTakesTheCoinsAndEquipsIt()
    {
        Start(() => PlayerPrefs.SetInt("Coins", 80));
        // The gold target costs 50 (80 down to 30), and buying it also equips it and shows its
        // overlay.
        Press("GoldTarget");
        Assert.Equal(30, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("GoldTarget"));
        Assert.Same(Scenes.TargetTextures[1], Scenes.TargetMaterial.mainTexture);
        Assert.True(Get("Targets/GoldTarget/TargetOverlay1").activeSelf);
        // Going back to the classic target costs nothing, hides the gold overlay and saves index
        // 0.
        Press("ClassicTarget");
        Assert.Same(Scenes.TargetTextures[0], Scenes.TargetMaterial.mainTexture);
        Assert.False(Get("Targets/GoldTarget/TargetOverlay1").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("EquipedTarget"));
        Assert.Equal(30, Coins);
    }

    [Fact]
    public void BuyingABackgroundTakesTheCoinsAndChoosesIt()
    {
        Start(() => PlayerPrefs.SetInt("Coins", 150));
        // The blue background costs 100 (150 down to 50). Grey is free, and its blue channel is
        // 0.5.
        Press("BlueBackground");
        Assert.Equal(50, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("BlueBackground"));
        Assert.Equal(0.9f, Scenes.BackgroundMaterial.color.b);
        Assert.True(Get("Backgrounds/BlueBackground/BackgroundOverlay1").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("EquipedBackground"));
        Press("GreyBackground");
        Assert.Equal(0.5f, Scenes.BackgroundMaterial.color.b);
        Assert.Equal(0, PlayerPrefs.GetInt("EquipedBackground"));
        Assert.Equal(50, Coins);
    }

    [Fact]
    public void TooFewCoinsPlaysLockedAndKeepsThem()
    {
        // 10 coins is less than either price, so both items play Locked, and the coins and
        // equipped looks stay as they were.
        Start(() => PlayerPrefs.SetInt("Coins", 10));
        Press("GoldTarget");
        Press("BlueBackground");
        Assert.Equal("Locked", StateOf("Targets/GoldTarget/aLocked"));
        Assert.Equal("Locked", StateOf("Backgrounds/BlueBackground/aLocked"));
        Assert.Equal(10, Coins);
        Assert.Same(Scenes.TargetTextures[0], Scenes.TargetMaterial.mainTexture);
        Assert.Equal(0.5f, Scenes.BackgroundMaterial.color.b);
    }

    [Fact]
    public void MuteReachesTheMusicAndSurvivesANewStart()
    {
        Start();
        Engine.Frame();
        // The music object is looked for only after one frame, once it exists.
        AudioSource music = Get("AudioPlayer(Clone)").GetComponent<AudioSource>();
        Assert.True(music.isPlaying && !music.mute);
        Press("btMute");
        Assert.True(music.mute);
        Assert.True(Get("Settings/MuteImg").GetComponent<Image>().enabled);
        // Re-applying the mute check at this point leaves the music unmuted.
        Get("Settings").SendMessage("AudioPlayerCheckMute");
        Assert.False(music.mute);
        Press("btMute");
        // After the second press and a restart, the new music object starts muted; the next press
        // unmutes it and saves iGameMuted as 0.
        Restart();
        Engine.Frame();
        music = Get("AudioPlayer(Clone)").GetComponent<AudioSource>();
        Assert.True(music.mute);
        Press("btMute");
        Assert.False(music.mute);
        Assert.Equal(0, PlayerPrefs.GetInt("iGameMuted"));
    }

    [Fact]
    public void ClearDataDeletesEverySave()
    {
        Start(() =>
        {
            PlayerPrefs.SetInt("Coins", 5);
            PlayerPrefs.SetFloat("HighScore", 300f);
        });
        Press("btClearData");
        Assert.Equal(0, Coins);
        Assert.Equal(0f, PlayerPrefs.GetFloat("HighScore"));
    }

    [Fact]
    public void FastestTimeShownAndItsResetKeepsTheCoins()
    {
        Start(() =>
        {
            PlayerPrefs.SetFloat("FastestTime", 125.5f);
            PlayerPrefs.SetInt("Coins", 7);
        });
        // 125.5 seconds is shown as minutes, then seconds without padding, to two decimals:
        // 2:5.50.
        Assert.Equal("2:5.50", TextOf("FastestTime/FastestTimeText"));
        Press("DeleteFastestTime");
        // The reset removes only the FastestTime key, because the read returns the -1 default. The
        // coins are left alone.
        Assert.Equal(-1f, PlayerPrefs.GetFloat("FastestTime", -1f));
        Assert.Equal(7, Coins);
    }

    [Fact]
    public void SavedValuesLoggedAndWipedWhenTicked()
    {
        Start(() => PlayerPrefs.SetInt("Coins", 7));
        Assert.Contains("-- Number of Coins = 7 ", Log.ToString());
        Assert.Equal(7, Coins);
        Start(() =>
        {
            PlayerPrefs.SetInt("Coins", 7);
            // Setting the flag in the setup makes the wipe happen before Start returns.
            Get("MainMenuController").GetComponent<DebugPlayerPrefs>().ResetPlayerPrefs = true;
        });
        Assert.Contains("Deleter all the save Data", Log.ToString());
        Assert.Equal(0, Coins);
    }

    [Fact]
    public void MusicAndAdTrackerMadeOnceAndKeptAcrossScenes()
    {
        Start();
        Engine.Frame();
        GameObject music = Get("AudioPlayer(Clone)");
        GameObject tracker = Get("AddTracker(Clone)");
        Press("StartGame");
        // After Level1 loads, there is still exactly one of each, and they are the same objects
        // made in the menu.
        Engine.Wait(0.1f);
        Assert.Single(Engine.Active<AudioPlayer>());
        Assert.Single(Engine.Active<AddTracker>());
        Assert.Same(music, Get("AudioPlayer(Clone)"));
        Assert.Same(tracker, Get("AddTracker(Clone)"));
    }

    [Fact]
    public void TitleTextCopied()
    {
        Start();
        Assert.Equal(TextOf("Title"), TextOf("TitleShadow"));
    }

    [Fact]
    public void SpinTurnsAroundTheTickedAxis()
    {
        Start();
        Engine.Wait(1f);
        Vector3 turned = Get("SpinningTarget").transform.eulerAngles;
        // After 1 second the target has turned about 10 degrees around y and not at all around x.
        Assert.InRange(turned.y, 9.5f, 10.5f);
        Assert.Equal(0f, turned.x);
    }
}
