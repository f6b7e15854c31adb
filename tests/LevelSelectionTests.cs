/*
 * Checks the level map: how its buttons reflect UnlockedLevel and its pages turn, and how tapping
 * a level stores it, plays a click, shows loading and, for an unlocked level, loads GamePlay after
 * a short wait with an ad on the first such load.
 */
using UnityEngine;
using Xunit;

public class LevelSelectionTests : Game
{
    [Fact]
    public void MapTintsUnlockedLevelsAndTurnsPages()
    {
        var first = Play("Level Selection", "show");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
        // With only level 1 unlocked, button 0 has no tint and button 1 is greyed to 0.5; removing
        // carriage returns lets the newline match whatever line endings the output uses.
        Assert.Contains("levelButton[0] fill 1\n", first.Replace("\r", ""));
        Assert.Contains("levelButton[1] fill 1 colour (0.5, 0.5, 0.5)", first);
        Assert.DoesNotContain("leftbtn", first);
        PlayerPrefs.SetInt("UnlockedLevel", 7);
        var second = Play("Level Selection", "tap RightFun", "show");
        Assert.Contains("levelButton[6] fill 1\n", second.Replace("\r", ""));
        Assert.Contains("levelButton[7] fill 1 colour", second);
        Assert.DoesNotContain("mapPages[0]", second);
        Assert.DoesNotContain("rightbtn", second);
        Assert.Contains("leftbtn", second);
        var back = Play(null, "tap leftFun", "show");
        Assert.Contains("mapPages[0]", back);
        Assert.Contains("rightbtn", back);
    }

    [Fact]
    public void StartAnUnlockedLevel()
    {
        var screen = Play("Level Selection", "tap LoadLevel 1", "show");
        Assert.Contains("sound: click", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Contains("loading", screen);
        Assert.DoesNotContain("New [IAS]", screen);
        screen = Play(null, "wait 0.5");
        Assert.Contains("ad: interstitial", screen);
        Assert.Contains("scene: GamePlay", screen);
    }

    [Fact]
    public void OnlyTheFirstLevelLoadShowsAnAdAndLockedLevelsAreIgnored()
    {
        PlayerPrefs.SetInt("UnlockedLevel", 2);
        var locked = Play("Level Selection", "tap LoadLevel 3", "wait 1");
        // Tapping a locked level still stores it as Level, yet GamePlay never loads.
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.DoesNotContain("scene: GamePlay", locked);
        Assert.Contains("ad: interstitial", Play(null, "tap LoadLevel 2", "wait 1"));
        // Loading the map again in the same test starts level 1 without the interstitial that the
        // first load showed.
        var again = Play("Level Selection", "tap LoadLevel 1", "wait 1");
        Assert.Contains("scene: GamePlay", again);
        Assert.DoesNotContain("ad: interstitial", again);
    }

    [Fact]
    public void BackReturnsToTheShopAndSkipMarksTheAd()
    {
        var screen = Play("Level Selection", "tap SkipLevelAd", "tap BackButton");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevelAds"));
        Assert.Contains("scene: Vehicle Selection", screen);
    }
}
