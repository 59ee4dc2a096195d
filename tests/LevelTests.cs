/*
 * Drives Level1 and its end-round screen through the GameTest helpers. Each test calls StartLevel,
 * taps the world positions the summary gives for each target, advances simulated time with
 * Engine.Wait, and then checks score text, animator states, PlayerPrefs, the Shoot component's
 * counters and the log of platform calls. Tap(6, -4) lands on none of the listed targets, so it
 * serves as a deliberate miss. Waiting RoundTime lets the round clock run out and opens the end
 * screen. The counters on Shoot are read only after InEndRoundScreen has been called.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Level1 and the end-round screen, through the scenes that the example builds. Targets:
/// defaults at (-2,0) and (2,0), penalty (0,2), add-time (0,-2), coin (-4,2), glass (4,2).
/// </summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// Length of a round in seconds; waiting this long from the start of a level runs the clock out
    /// and brings up EndRoundScreen.
    /// </summary>
    const float RoundTime = 60f;

    /// <summary>
    /// Reads the on-screen score as text, so negative and zero scores are compared as "-50" and
    /// "0".
    /// </summary>
    static string Score
    {
        get { return TextOf("ScoreDisplay"); }
    }

    /// <summary>
    /// Looks up Main Camera on every access, so after a scene reload it returns the Shoot component
    /// in the new scene.
    /// </summary>
    static Shoot Shoot
    {
        get { return Get("Main Camera").GetComponent<Shoot>(); }
    }

    [Fact]
    public void TapOnADefaultTargetScoresTen()
    {
        StartLevel();
        Tap(-2, 0);
        Assert.Equal("10", Score);
        Assert.Equal("TargetExplode", StateOf("TargetDefault1/DestoryAnimations"));
    }

    [Fact]
    public void TapShootsFlashesAndCountsTheShot()
    {
        StartLevel();
        Tap(6, -4);
        // The flash brightens the ambient red channel even on a miss.
        Assert.True(RenderSettings.ambientLight.r > 0.8f);
        Tap(-2, 0);
        Assert.True(Shoot.GunShotSource.isPlaying);
        Shoot.InEndRoundScreen();
        // Both taps count, the miss and the hit.
        Assert.Equal(2, Shoot.P_ShotsFired);
    }

    // Then the scene after Level1 sends play back to it, the score kept.
    [Fact]
    public void HittingEveryRequiredTargetSavesTheLevelAndMovesOn()
    {
        StartLevel();
        Tap(-2, 0);
        Tap(2, 0);
        Assert.Equal("20", Score);
        // 0.6 s is enough to reach the in-between scene, and the further 1.1 s returns to Level1.
        Engine.Wait(0.6f);
        Assert.Equal("ResetToLevel1", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("HighestLevel"));
        Engine.Wait(1.1f);
        Assert.Equal("Level1", Scene);
        Assert.Equal("20", Score);
    }

    [Fact]
    public void PenaltyTargetTakesPointsAndTime()
    {
        StartLevel();
        // TimeLeft is sampled just before the penalty hit so that only the deduction is measured:
        // about 5 seconds, with a tolerance of 4.9 to 5.2.
        float before = TimeLeft;
        Tap(0, 2);
        Assert.Equal("-50", Score);
        Assert.InRange(before - TimeLeft, 4.9f, 5.2f);
        Assert.Equal("XIn", StateOf("TargetDeduct/WrongX"));
        Assert.Contains("Handheld: vibrate", Log.ToString());
    }

    [Fact]
    public void AddTimeTargetPausesTheClockAndCountsAGoodHit()
    {
        StartLevel();
        Tap(0, -2);
        float paused = TimeLeft;
        // The clock stays frozen for at least 2 seconds after an add-time hit, and it runs again
        // within 4 seconds.
        Engine.Wait(2f);
        Assert.Equal(paused, TimeLeft);
        Engine.Wait(2f);
        Assert.True(TimeLeft < paused);
        // An add-time hit adds no points, but it still counts as a good hit.
        Assert.Equal("0", Score);
        Shoot.InEndRoundScreen();
        Assert.Equal(1, Shoot.P_GoodTargetsHit);
    }

    [Fact]
    public void CoinTargetSavesACoin()
    {
        StartLevel(() => PlayerPrefs.SetInt("Coins", 3));
        Tap(-4, 2);
        Assert.Equal(4, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void GlassBlockerBreaksOnTheThirdHitExactly()
    {
        StartLevel();
        // Two hits leave the blocker showing its Glass3 stage.
        Tap(4, 2);
        Tap(4, 2);
        Assert.True(Get("GlassBlocker/Glass3").activeSelf);
        Assert.False(Get("GlassBlocker/Glass4").activeSelf);
        // The third hit shows the broken stage and its particles, and turns off the collider, so
        // later taps on (4, 2) no longer reach the blocker.
        Tap(4, 2);
        Assert.True(Get("GlassBlocker/Glass4").activeSelf && Get("GlassBlocker/GlassParticle4").activeSelf);
        Assert.False(Get("GlassBlocker/Glass3").activeSelf);
        Assert.False(Get("GlassBlocker").GetComponent<Collider>().enabled);
    }

    [Fact]
    public void ASecondHitOnASpentTargetChangesNothing()
    {
        StartLevel();
        Tap(-2, 0);
        Tap(-2, 0);
        Tap(0, 2);
        Tap(0, 2);
        // 10 for the first default hit minus 50 for the first penalty hit gives -40; the repeat
        // taps add nothing.
        Assert.Equal("-40", Score);
        Shoot.InEndRoundScreen();
        // The penalty hit is not counted as a good hit, so only the default target counts.
        Assert.Equal(1, Shoot.P_GoodTargetsHit);
    }

    // Score = game score + level x 100 + game score x accuracy / 100.
    [Fact]
    public void TimeOutOpensTheEndScreenWithTheRoundsStats()
    {
        StartLevel();
        Tap(-2, 0);
        Tap(2, 0);
        // The 2-second wait covers the 0.6 + 1.1 s trip through ResetToLevel1, so the miss lands
        // in level 1.
        Engine.Wait(2f);
        Tap(6, -4);
        Engine.Wait(RoundTime);
        Assert.True(Get("EndRoundScreen").activeSelf);
        // 2 hits out of 3 shots gives 67%. Score = 20 + 1 x 100 + 20 x 67 / 100 = 133.4, shown as
        // 133, and it becomes the new high score because none was saved.
        Assert.Equal("67%", TextOf("EndRoundScreen/tAccuracy"));
        Assert.Equal("Okay", StateOf("EndRoundScreen/aAccuracy"));
        Assert.Equal("100", TextOf("EndRoundScreen/CurrentLevelText"));
        Assert.Equal("3", TextOf("EndRoundScreen/ShotsFiredText"));
        Assert.Equal("133", TextOf("EndRoundScreen/tScore"));
        Assert.Equal("133", TextOf("EndRoundScreen/tHighScore"));
        Assert.Equal("Good", StateOf("EndRoundScreen/aPersonaBest"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalGamesPlayed"));
        Assert.Contains("Social: ReportScore 133 to YOUR_LEADERBOARD_ID", Log.ToString());
        // A tap made while the end screen is up leaves the score at 20.
        Tap(-2, 0);
        Assert.Equal("20", Score);
    }

    [Fact]
    public void AccuracyBandsAndZeroShots()
    {
        StartLevel();
        // No shots at all gives 0% and the Bad band, with no division failure.
        Engine.Wait(RoundTime);
        Assert.Equal("0%", TextOf("EndRoundScreen/tAccuracy"));
        Assert.Equal("Bad", StateOf("EndRoundScreen/aAccuracy"));
        StartLevel();
        Tap(-2, 0);
        Engine.Wait(RoundTime);
        Assert.Equal("100%", TextOf("EndRoundScreen/tAccuracy"));
        Assert.Equal("Good", StateOf("EndRoundScreen/aAccuracy"));
        StartLevel();
        // Levels 0 to 4 each take three hits (add-time and both defaults), and level 5 takes only
        // the two defaults: 17 hits from 17 shots. The two misses that follow make 19 shots, and
        // 17 / 19 = 89.47%, shown as 89%, which falls in the Okay band like 67%.
        for (int level = 0; level < 6; level++)
        {
            if (level < 5)
            {
                Tap(0, -2);
            }
            Tap(-2, 0);
            Tap(2, 0);
            Engine.Wait(2f);
        }
        Tap(6, -4);
        Tap(6, -4);
        Engine.Wait(RoundTime);
        Assert.Equal("89%", TextOf("EndRoundScreen/tAccuracy"));
        Assert.Equal("Okay", StateOf("EndRoundScreen/aAccuracy"));
    }

    [Fact]
    public void HighScoreSavedOnlyWhenBeaten()
    {
        StartLevel(() => PlayerPrefs.SetFloat("HighScore", 1000f));
        Tap(-2, 0);
        Engine.Wait(RoundTime);
        // One default hit at level 0 with 100% accuracy gives 10 + 0 + 10 = 20.
        Assert.Equal("20", TextOf("EndRoundScreen/tScore"));
        Assert.Equal("1000", TextOf("EndRoundScreen/tHighScore"));
        Assert.Equal(1000f, PlayerPrefs.GetFloat("HighScore"));
        // An empty state means the score animator never played, because 20 does not beat the saved
        // 1000.
        Assert.Equal("", StateOf("EndRoundScreen/aScore"));
    }

    [Fact]
    public void HundredthGameReportsTheAchievement()
    {
        // Seeding 99 makes this round the hundredth game played.
        StartLevel(() => PlayerPrefs.SetInt("TotalGamesPlayed", 99));
        Engine.Wait(RoundTime);
        Assert.Contains("ReportProgress YOUR_HUNDRED_GAMES_ACHIEVEMENT_ID", Log.ToString());
    }

    [Fact]
    public void MainMenuAfterAnAdLoadsTheMenu()
    {
        StartLevel();
        Engine.Wait(RoundTime);
        Press("btMainMenu");
        // Choosing main menu makes the replay button non-interactable while the ad runs.
        Assert.False(Get("EndRoundScreen/btReplayGame").GetComponent<Button>().interactable);
        Engine.Wait(3f);
        Assert.Equal("MainMenu", Scene);
        Assert.Contains("Advertisement: showing rewardedVideo", Log.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("NumberOfAddsWatched"));
    }

    [Fact]
    public void RestartAfterAnAdStartsANewGame()
    {
        StartLevel();
        Tap(-2, 0);
        Engine.Wait(RoundTime);
        Press("btReplayGame");
        Engine.Wait(3f);
        Assert.Equal("Level1", Scene);
        Assert.Null(GameObject.Find("EndRoundScreen"));
        Assert.Equal("0", Score);
        // A fresh round: the timer is back near RoundTime and the score is 0.
        Assert.True(TimeLeft > RoundTime - 2);
        Assert.Equal(1, PlayerPrefs.GetInt("NumberOfAddsWatched"));
    }

    [Fact]
    public void RemoveAddsLoadsWithoutAnAd()
    {
        StartLevel(() => PlayerPrefs.SetInt("RemoveAdds", 1));
        Engine.Wait(RoundTime);
        Press("btMainMenu");
        Engine.Wait(3f);
        Assert.Equal("MainMenu", Scene);
        Assert.DoesNotContain("Advertisement", Log.ToString());
    }

    [Fact]
    public void EndScreenLeaderboardOpensWhenSignedIn()
    {
        StartLevel();
        Engine.Wait(RoundTime);
        Press("btLeaderboard");
        Assert.Contains("ShowLeaderboardUI YOUR_LEADERBOARD_ID", Log.ToString());
    }

    // No ad is ready offline: the menu still loads, and the leaderboard gives the message.
    [Fact]
    public void SignedOutEndScreenStillLoadsTheMenu()
    {
        // Offline play also skips the score report that a time-out makes when signed in.
        StartLevel(offline: true);
        Engine.Wait(RoundTime);
        Press("btLeaderboard");
        Assert.Equal("MessageIn", StateOf("EndRoundScreen/aMessage"));
        Assert.DoesNotContain("ShowLeaderboardUI", Log.ToString());
        Assert.DoesNotContain("ReportScore", Log.ToString());
        Press("btMainMenu");
        Engine.Wait(3f);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void TestButtonReloadsLevel1()
    {
        StartLevel();
        GameObject logic = Get("GameLogic");
        Press("TestButton");
        // The reload comes after a delay of 10 to 10.1 seconds, and it brings a new GameLogic
        // object, not the one from before.
        Engine.Wait(10.1f);
        Assert.Equal("Level1", Scene);
        Assert.NotSame(logic, Get("GameLogic"));
    }

    [Fact]
    public void AmbientFollowsTheGradientAndFlashesBack()
    {
        StartLevel();
        Gradient ambient = Get("FlashingAmbient").GetComponent<FlashingAmbiennt>().Ambient;
        Engine.Wait(0.5f);
        // The ambient light follows the gradient at PingPong(Time.time, 1), which moves back and
        // forth over 0 to 1 each second.
        Assert.Equal(ambient.Evaluate(Mathf.PingPong(Time.time, 1)), RenderSettings.ambientLight);
        Tap(6, -4);
        Assert.NotEqual(ambient.Evaluate(Mathf.PingPong(Time.time, 1)), RenderSettings.ambientLight);
        // The flash from a shot ends within 0.2 s, and the light returns to the gradient.
        Engine.Wait(0.2f);
        Assert.Equal(ambient.Evaluate(Mathf.PingPong(Time.time, 1)), RenderSettings.ambientLight);
    }

    [Fact]
    public void BackgroundScaledToTheView()
    {
        StartLevel();
        Vector3 scale = Get("Main Camera/Background").transform.localScale;
        // The background is scaled to 19.2 by 10.8, a 16:9 ratio checked to 3 decimals, with z
        // fixed at 20.
        Assert.Equal(19.2f, scale.x, 3);
        Assert.Equal(10.8f, scale.y, 3);
        Assert.Equal(20f, scale.z);
    }

    [Fact]
    public void UITargetButtonTogglesAndCounts()
    {
        StartLevel();
        // The first press counts one hit and disables the button; the second press counts again
        // and enables it once more.
        Press("TargetHit");
        Assert.Equal("1", TextOf("TargetCounter/tTargetsHit"));
        Assert.False(Get("TargetHit").GetComponent<Button>().enabled);
        Press("TargetHit");
        Assert.Equal("2", TextOf("TargetCounter/tTargetsHit"));
        Assert.True(Get("TargetHit").GetComponent<Button>().enabled);
    }
}
