/*
 * Opens the result scene with the PlayerPrefs a finished level leaves behind, taps its buttons and
 * checks both the printed screen and what the scene writes back to PlayerPrefs. Result reseeds the
 * same six keys before each load, while other keys such as CB1234 or Rate carry over between calls
 * within one test, which the ad and rating tests rely on.
 */
using UnityEngine;
using Xunit;

public class GameOverTests : Game
{
    /// <summary>Opens the result screen as a level of the given outcome leaves it.</summary>
    static string Result(string outcome, int level, params string[] commands)
    {
        PlayerPrefs.SetString("GameOver", outcome);
        PlayerPrefs.SetInt("Level", level);
        // With these seeds a result that credits the run ends at 1000 + 200 = 1200 TotalEarning,
        // and completing level 3 lifts UnlockedLevel from 3 to 4.
        PlayerPrefs.SetInt("UnlockedLevel", 3);
        PlayerPrefs.SetInt("TotalEarning", 1000);
        PlayerPrefs.SetInt("Earning", 200);
        PlayerPrefs.SetInt("Time", 120);
        return Play("Game Over", commands);
    }

    [Fact]
    public void ResultShowsTheOutcomeAndAddsTheEarning()
    {
        var screen = Result("LevelComplete", 3, "show");
        Assert.Contains("sound: level complete", screen);
        // The newline and four spaces make this check that nextButton is printed nested under
        // levelComplete, not merely somewhere on screen.
        Assert.Contains("levelComplete\n    nextButton", screen);
        Assert.Contains("timeTxt \" 120 Sec\"", screen);
        Assert.Contains("totalEarningTxt \"200 XP\"", screen);
        Assert.Equal(1200, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
    }

    [Fact]
    public void EachOutcomeHasItsPanelAndUnlock()
    {
        Assert.DoesNotContain("nextButton", Result("LevelComplete", 10, "show"));
        Result("LevelComplete", 2);
        // Completing level 2 leaves the seeded 3 as it was, whereas completing level 3 in the test
        // above raised it to 4.
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Contains("timeUp", Result("TimeUp", 3, "show"));
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Contains("crash", Result("Crash", 3, "show"));
        // Result reseeded TotalEarning to 1000 before this call, so 1200 shows that a crash still
        // credits the 200 earned.
        Assert.Equal(1200, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Contains("levelskiptext \"You have skiped level# 2\"", Result("LevelSkipped", 2, "show"));
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
    }

    [Fact]
    public void NextRestartAndHomeButtons()
    {
        var next = Result("LevelComplete", 3, "tap NextBtnFun");
        Assert.Contains("ad: next level", next);
        Assert.Contains("scene: GamePlay", next);
        // Next advances the stored level from 3 to 4 and shows the next-level ad along with the
        // GamePlay load.
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
        Assert.Contains("scene: Vehicle Selection", Result("Crash", 3, "tap HomeBtnFun"));
        Assert.Contains("scene: GamePlay", Result("Crash", 3, "tap RestartBtnFun"));
    }

    [Fact]
    public void EveryThirdRestartShowsAnInterstitial()
    {
        Assert.DoesNotContain("ad: interstitial", Result("Crash", 3, "tap RestartBtnFun"));
        Assert.DoesNotContain("ad: interstitial", Result("Crash", 3, "tap RestartBtnFun"));
        Assert.Contains("ad: interstitial", Result("Crash", 3, "tap RestartBtnFun"));
        // The restart count lives under CB1234, which Result does not reseed, so it carries across
        // the three calls; the third shows the ad and leaves the count at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("CB1234"));
    }

    [Fact]
    public void RatingPanel()
    {
        var screen = Result("Crash", 3, "tap AreYouEnjoying_Yes", "show");
        Assert.Contains("rateNowPanel\n    rateNow\n", screen);
        Assert.DoesNotContain("areYouEnjoying", screen);
        // Passing null keeps the open result scene, so the rating panel raised by the Yes tap is
        // still there to answer.
        screen = Play(null, "tap RateNow_Yes", "show");
        Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
        Assert.Contains("open: https://play.google.com/store/apps/details?id=com.examplestudio.busgame", screen);
        Assert.DoesNotContain("rateNowPanel", screen);
        Assert.DoesNotContain("rateNowPanel", Result("Crash", 3, "tap AreYouEnjoying_No", "show"));
        Assert.Equal(0, PlayerPrefs.GetInt("Rate"));
        // Rate is forced to 1 first so that the next check proves RateNow_No clears it rather than
        // merely leaving it unset.
        PlayerPrefs.SetInt("Rate", 1);
        Assert.DoesNotContain("rateNowPanel", Result("Crash", 3, "tap RateNow_No", "show"));
        Assert.Equal(0, PlayerPrefs.GetInt("Rate"));
    }
}
