/*
 * Checks the vehicle shop: browsing three vehicles in a loop, buying with the XP kept in
 * TotalEarning, unlocking by ad or token, choosing an owned vehicle, and the exit, rating and
 * quality dialogs. Ownership sits in the keys Vehicle1 to Vehicle3 as 1, and the choice in Vehicle
 * as its one-based number.
 */
using UnityEngine;
using Xunit;

public class VehicleSelectionTests : Game
{
    [Fact]
    public void BrowseWrapsAndShowsEachVehiclesState()
    {
        PlayerPrefs.SetInt("TotalEarning", 120);
        var first = Play("Vehicle Selection", "show");
        // The first vehicle is marked owned on the first visit without any seed, so it shows as
        // Free with a play button.
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle1"));
        Assert.Contains("totalEarningTxt \"120 XP\"", first);
        Assert.Contains("price \"Free\"", first);
        Assert.Contains("playbtn", first);
        // The first vehicle hides the left button and the third the right, yet RightFun from the
        // third wraps to vehicleList[0] and LeftFun from there to vehicleList[2].
        Assert.DoesNotContain("leftButton", first);
        var second = Play(null, "tap RightFun", "show");
        Assert.Contains("vehicleList[1]", second);
        Assert.Contains("Car_Specs[1]", second);
        Assert.DoesNotContain("vehicleList[0]", second);
        Assert.Contains("videoAdUnlocking", second);
        Assert.DoesNotContain("playbtn", second);
        var third = Play(null, "tap RightFun", "show");
        Assert.Contains("tokenBtnUnlock", third);
        Assert.DoesNotContain("rightButton", third);
        Assert.Contains("leftButton", third);
        Assert.Contains("vehicleList[0]", Play(null, "tap RightFun", "show"));
        Assert.Contains("vehicleList[2]", Play(null, "tap LeftFun", "show"));
    }

    [Fact]
    public void BuyWithXpMarksTheVehicleOwned()
    {
        PlayerPrefs.SetInt("TotalEarning", 300);
        var screen = Play("Vehicle Selection", "tap RightFun", "tap BuyFun", "show");
        // Vehicle 2 costs exactly 300: 300 - 300 leaves 0 XP and the car shows as Owned.
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle2"));
        Assert.Contains("totalEarningTxt \"0 XP\"", screen);
        Assert.Contains("price \"Owned\"", screen);
        Assert.Contains("playbtn", screen);
    }

    [Fact]
    public void PricesMustBeMetAndTheTokenUnlockTakesExactly400()
    {
        PlayerPrefs.SetInt("TotalEarning", 299);
        var refused = Play("Vehicle Selection", "tap RightFun", "tap BuyFun", "wait 1", "show");
        Assert.Equal(0, PlayerPrefs.GetInt("Vehicle2"));
        Assert.Contains("insuficientCash\n", refused.Replace("\r", ""));
        // At 299 the purchase is refused and the notice appears; about four seconds on it sits off
        // screen at x -1000.
        Assert.Contains("insuficientCash at (-1000, 0, 0)", Play(null, "wait 3", "show"));
        PlayerPrefs.SetInt("TotalEarning", 399);
        // At 399 neither buying vehicle 3 nor the token unlock goes through; at exactly 400 the
        // token takes it all.
        Play(null, "tap RightFun", "tap BuyFun");
        Assert.Equal(0, PlayerPrefs.GetInt("Vehicle3"));
        Play(null, "tap TokkenUnlockFun");
        Assert.Equal(0, PlayerPrefs.GetInt("Vehicle3"));
        PlayerPrefs.SetInt("TotalEarning", 400);
        var bought = Play(null, "tap TokkenUnlockFun", "show");
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle3"));
        Assert.Contains("totalEarningTxt \"0 XP\"", bought);
    }

    [Fact]
    public void UnlockByVideoAdOrToken()
    {
        PlayerPrefs.SetInt("TotalEarning", 450);
        var screen = Play("Vehicle Selection", "tap RightFun", "tap VideoUnlockFun", "show");
        Assert.Contains("ad: interstitial", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle2"));
        Assert.Contains("price \"Owned\"", screen);
        screen = Play(null, "tap RightFun", "tap TokkenUnlockFun", "show");
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle3"));
        // The video unlock costs no XP, so the token unlock of vehicle 3 takes 400 from the
        // untouched 450 and leaves 50.
        Assert.Contains("totalEarningTxt \"50 XP\"", screen);
        Assert.Contains("playbtn", screen);
    }

    [Fact]
    public void OwnedVehiclesAreNotSoldAgainAndLockedOnesCannotBeChosen()
    {
        PlayerPrefs.SetInt("TotalEarning", 500);
        PlayerPrefs.SetInt("Vehicle2", 1);
        Play("Vehicle Selection", "tap RightFun", "tap BuyFun");
        // Vehicle 2 is already owned, so BuyFun takes nothing from the 500; vehicle 3 is still
        // locked, so NextBtnFun neither loads a scene nor stores a choice.
        Assert.Equal(500, PlayerPrefs.GetInt("TotalEarning"));
        var screen = Play(null, "tap RightFun", "tap NextBtnFun");
        Assert.DoesNotContain("scene:", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("Vehicle"));
    }

    [Fact]
    public void ChooseAnOwnedVehicle()
    {
        PlayerPrefs.SetInt("Vehicle2", 1);
        var screen = Play("Vehicle Selection", "tap RightFun", "tap NextBtnFun");
        // vehicleList[1] is stored as Vehicle 2, counted from one.
        Assert.Equal(2, PlayerPrefs.GetInt("Vehicle"));
        Assert.Contains("scene: Level Selection", screen);
    }

    [Fact]
    public void EscapeOpensTheExitDialogWhichNoClosesAndYesQuits()
    {
        // Escape first shows the Transparent overlay with the IAS GUITexture off; a second later
        // the dialog is up and the GUITexture on. No removes the overlay, parks exitDlg at x -2000
        // and turns the GUITexture off; Yes quits.
        var open = Play("Vehicle Selection", "key Escape", "show");
        Assert.Contains("Transparent", open);
        Assert.Contains("New [IAS] at (0, 0, 0) (GUITexture off)", open);
        open = Play(null, "wait 1", "show");
        Assert.Contains("exitDlg\n", open.Replace("\r", ""));
        Assert.Contains("New [IAS] at (0, 0, 0)\n", open.Replace("\r", ""));
        var closed = Play(null, "tap NoFun", "wait 1", "show");
        Assert.DoesNotContain("Transparent", closed);
        Assert.Contains("exitDlg at (-2000, 0, 0)", closed);
        Assert.Contains("(GUITexture off)", closed);
        Assert.Contains("quit", Play(null, "tap YesFun"));
    }

    [Fact]
    public void RateMoreAppsAndAdButtons()
    {
        var screen = Play("Vehicle Selection", "tap RateUs", "tap MoreApps", "tap showAd");
        Assert.Contains("open: https://play.google.com/store/apps/details?id=com.examplestudio.busgame", screen);
        Assert.Contains("open: https://play.google.com/store/apps/developer?id=Example+Studio", screen);
        Assert.Contains("ad: interstitial", screen);
        // Tapping showAd stores 1 under ADDDD besides showing the interstitial.
        Assert.Equal(1, PlayerPrefs.GetInt("ADDDD"));
    }

    [Fact]
    public void QualityDialogTicksAndKeepsTheChoice()
    {
        PlayerPrefs.SetInt("Settings", 2);
        var screen = Play("Vehicle Selection", "show");
        // Settings 2 ticks High and sets quality 2; choosing Medium moves the tick, sets quality 1
        // and saves 1. A fresh load after crosCLK shows no quality dialog, and qualitybtnClick
        // brings it back.
        Assert.Contains("highTick", screen);
        Assert.DoesNotContain("lowTick", screen);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        screen = Play(null, "tap mediumClick", "show");
        Assert.Contains("mediumTick", screen);
        Assert.DoesNotContain("highTick", screen);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal(1, PlayerPrefs.GetInt("Settings"));
        Play(null, "tap crosCLK");
        Assert.DoesNotContain("qualityDlg", Play("Vehicle Selection", "show"));
        Assert.Contains("qualityDlg", Play(null, "tap qualitybtnClick", "show"));
    }
}
