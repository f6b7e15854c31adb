/*
 * Plays the driving scene: each test stores the level and the one-based vehicle number, loads
 * GamePlay, moves the bus with drive commands giving x, z and a heading in degrees, and advances
 * game time with wait. The checks read the printed scene, the logged sounds and ads, and the
 * PlayerPrefs left behind. A Play with a null scene carries on in the scene already running, so
 * one test can follow a run across several steps.
 */
using UnityEngine;
using Xunit;

public class GamePlayTests : Game
{
    /// <summary>
    /// The first group boards at z 20 and leaves at z 60 with the bus heading straight on; the last
    /// group boards at (20, 60) and leaves at (60, 60), both with the bus turned to 90 degrees.
    /// </summary>
    const string PickUp = "drive 0 20 0", DropOff = "drive 0 60 0", PickUpLast = "drive 20 60 90", DropOffLast = "drive 60 60 90";

    /// <summary>Starts the level with the vehicle, as the menus leave them chosen.</summary>
    static string Level(int level, int vehicle, params string[] commands)
    {
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("Vehicle", vehicle);
        return Play("GamePlay", commands);
    }

    [Fact]
    public void LevelStartPlacesTheChosenVehicleAndTheLevelsFirstGroup()
    {
        PlayerPrefs.SetInt("Settings", 1);
        PlayerPrefs.SetInt("Earning", 300);
        var screen = Level(3, 2, "show");
        // Vehicle number 2 appears as vehicles[1], so the stored number counts from one and the
        // list from zero, and the other vehicles are left out.
        Assert.Contains("vehicles[1] [Player] at (0, 0, 0)", screen);
        Assert.DoesNotContain("vehicles[0]", screen);
        Assert.Contains("parkingPoint 3\n      group 1\n", screen);
        Assert.DoesNotContain("parkingPoint 1\n", screen);
        Assert.DoesNotContain("group 2", screen);
        // Level 3 starts with 5:50 on the clock, against level 1's 300 seconds, which read 1:31
        // after 209 seconds in the clock test.
        Assert.Contains("timeText \" 5:50\"", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("Earning"));
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.DoesNotContain("BloomOptimized off", screen);
        Assert.Contains("New(Clone) [IAS]", screen);
        // After driving to z 30 and four seconds the camera sits 6 behind the bus at z 24 and 1.5
        // up; with vehicle number 0 the follow script is never printed.
        Assert.Contains("Main Camera [MainCamera] at (0, 1.5, 24)", Play(null, "drive 0 30 0", "wait 4", "show"));
        Assert.DoesNotContain("SmoothFollowCSharp", Level(1, 0, "wait 1"));
    }

    [Fact]
    public void PickUpBoardsTheGroupAndHoldsTheBus()
    {
        var screen = Level(1, 1, PickUp, "wait 3", "show");
        // The group's timer reads 79 sec right after boarding, as the 351-degree case below shows,
        // so 3 seconds later it reads 76.
        Assert.Contains("time \"76 sec\"", screen);
        Assert.DoesNotContain("passenger 1", screen);
        Assert.DoesNotContain("Parking [Parking]", screen);
        Assert.Contains("EndPoint [EndPoint] at (0, 0, 60)", screen);
        // Three seconds after pickup the drop-off still holds the bus, while seven in all frees
        // it, which is why other tests wait 7 before DropOff.
        Assert.Contains("the bus is held", Play(null, DropOff));
        Assert.DoesNotContain("held", Play(null, "wait 4", DropOff));
    }

    [Fact]
    public void OnlyABusAlignedWithin10DegreesPicksUp()
    {
        // Headings 11 and 349 are each 11 degrees off straight ahead, so the Parking marker stays;
        // 351 is 9 off across the wrap at 360 and boards the group, the failed tries having
        // changed nothing.
        Assert.Contains("Parking [Parking]", Level(1, 1, "drive 0 20 11", "show"));
        Assert.Contains("Parking [Parking]", Play(null, "drive 0 20 349", "show"));
        var screen = Play(null, "drive 0 20 351", "show");
        Assert.DoesNotContain("Parking [Parking]", screen);
        Assert.Contains("time \"79 sec\"", screen);
    }

    [Fact]
    public void DropOffEarnsAndLetsThePassengersOut()
    {
        var screen = Level(1, 1, PickUp, "wait 7", DropOff, "show");
        Assert.Contains("sound: dollar", screen);
        Assert.Equal(100, PlayerPrefs.GetInt("Earning"));
        // One delivery credits 100 to Earning; the passengers step out at (1.6, 1, 61) beside the
        // end point at z 60, reach x near 4 within 1.5 seconds, and group 2 is already placed.
        Assert.Contains("passenger 1 [Passengers] at (1.6, 1, 61)", screen);
        Assert.Contains("group 2", screen);
        screen = Play(null, "wait 1.5", "show");
        Assert.Contains("passengerEarning \"100 XP\"", screen);
        Assert.Contains("passenger 1 [Passengers] at (4.", screen);
        screen = Play(null, "wait 2.5", "show");
        // Four seconds after the drop-off the good-job image is up and the delivered group is
        // gone.
        Assert.Contains("goodJobImage\n", screen);
        Assert.DoesNotContain("group 1", screen);
    }

    [Fact]
    public void AMissedPassengerBringsTheNextGroup()
    {
        var screen = Level(1, 1, PickUp, "wait 74", "show");
        // 74 seconds after boarding the 79-second timer shows 5, turned red and scaled to 1.5; 8
        // more run it out, and the missed group gives way to group 2 with no drop-off prompt.
        Assert.Contains("time \"5 sec\" red scale (1.5, 1.5, 1)", screen);
        screen = Play(null, "wait 8", "show");
        Assert.Contains("passengerMissed\n", screen);
        Assert.Contains("group 2", screen);
        Assert.DoesNotContain("drop in", screen);
    }

    [Fact]
    public void MissingTheLastGroupCompletesOnlyAfterADelivery()
    {
        // Letting the last group's timer run out ends the level as LevelComplete, keeping the 100
        // earned, when one group was delivered first, but as Crash when none was.
        Level(1, 1, PickUp, "wait 7", DropOff, "wait 7", PickUpLast, "wait 81");
        Assert.Contains("missCompleteImage\n", Play(null, "wait 4", "show"));
        Assert.Contains("scene: Game Over", Play(null, "wait 3"));
        Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
        Assert.Equal(100, PlayerPrefs.GetInt("Earning"));
        var crash = Level(1, 1, PickUp, "wait 81", PickUpLast, "wait 81");
        Assert.Contains("scene: Game Over", crash);
        Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
    }

    [Fact]
    public void TheClockCountsDownAndEndsTheLevel()
    {
        // After 209 of level 1's 300 seconds the clock reads 1:31; the fuel ad refills the tank to
        // 1, 82 more seconds leave 9 in red, and 10 after that end the level with Time saved as 0.
        var screen = Level(1, 1, "wait 209", "tap WatchAdForFuel", "show");
        Assert.Contains("ad: interstitial", screen);
        Assert.Contains("fuel fill 1\n", screen);
        Assert.Contains("timeText \" 1:31\"", screen);
        screen = Play(null, "wait 82", "show");
        Assert.Contains("timeText \" 09 Sec\" red scale (1.5, 1.5, 1)", screen);
        Assert.Contains("scene: Game Over", Play(null, "wait 10"));
        Assert.Equal("TimeUp", PlayerPrefs.GetString("GameOver"));
        Assert.Equal(0, PlayerPrefs.GetInt("Time"));
        // When time runs out after a delivery the level counts as LevelComplete, not TimeUp, and
        // keeps the 100 earned.
        Level(1, 1, PickUp, "wait 7", DropOff, "wait 200", "tap WatchAdForFuel", "wait 100");
        Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
        Assert.Equal(100, PlayerPrefs.GetInt("Earning"));
    }

    [Fact]
    public void FuelDrainsAndIsBoughtBackWithXp()
    {
        PlayerPrefs.SetInt("TotalEarning", 50);
        // Fuel falls to about half at 104.5 seconds, shown yellow, and about a quarter at 156.5,
        // shown red with the low-fuel warning; 53 more empty it and bring up the fuel panel,
        // during which the horn stays silent.
        Assert.Contains("fuel fill 0.498 yellow", Level(1, 1, "wait 104.5", "show"));
        var screen = Play(null, "wait 52", "show");
        Assert.Contains("fuel fill 0.249 red", screen);
        Assert.Contains("fuellow", screen);
        screen = Play(null, "wait 53", "tap HornFun", "show");
        Assert.Contains("fuelPanel", screen);
        Assert.DoesNotContain("sound: horn", screen);
        // The clock holds at 1:31 while the fuel panel is open; buying fuel spends all 50 XP,
        // refills the tank and lets the clock run again, so it reads 1:30 a second later.
        Assert.Contains("timeText \" 1:31\"", Play(null, "wait 5", "show"));
        screen = Play(null, "tap CutXpsForFuel", "wait 1", "show");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Contains("fuel fill 0.995\n", screen);
        Assert.Contains("timeText \" 1:30\"", screen);
        Assert.DoesNotContain("fuelPanel", screen);
    }

    [Fact]
    public void FuelForXpNeeds50AndFailsTheLevelTwoSecondsWithout()
    {
        PlayerPrefs.SetInt("TotalEarning", 49);
        // 49 XP is one short of the 50 that fuel costs, so the purchase is refused, the balance
        // kept, and the result scene follows 2 seconds later: not by 1.9, but by 2.1.
        var screen = Level(1, 1, "wait 209", "tap CutXpsForFuel", "show");
        Assert.Contains("insufficientCash \"SORRY! NOT ENOUGH XP\"", screen);
        Assert.Equal(49, PlayerPrefs.GetInt("TotalEarning"));
        Assert.DoesNotContain("scene: Game Over", Play(null, "wait 1.9"));
        Assert.Contains("scene: Game Over", Play(null, "wait 0.2"));
        Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
    }

    [Fact]
    public void PauseMenuAndButtons()
    {
        // While paused the horn stays silent and the IAS object's GUITexture is on; resuming
        // brings the horn back and turns the GUITexture off.
        var paused = Level(1, 1, "tap pauseFunction", "tap HornFun", "wait 2", "show");
        Assert.Contains("pauseMenu", paused);
        Assert.Contains("New(Clone) [IAS] at (0, 0, 0)\n", paused);
        Assert.DoesNotContain("sound: horn", paused);
        Assert.Contains("timeText \" 4:59\"", paused);
        var resumed = Play(null, "tap ResumeFun", "tap HornFun", "show");
        Assert.Contains("sound: horn", resumed);
        Assert.DoesNotContain("pauseMenu", resumed);
        Assert.Contains("(GUITexture off)", resumed);
        Assert.Contains("scene: Vehicle Selection", Play(null, "tap MenuFun"));
        Level(1, 1);
        // Restart reloads GamePlay only after 2 seconds, and LevelSkip goes straight to the result
        // scene marked LevelSkipped.
        Assert.DoesNotContain("scene: GamePlay", Play(null, "tap RestartFun", "wait 1.9"));
        Assert.Contains("scene: GamePlay", Play(null, "wait 0.2"));
        Assert.Contains("scene: Game Over", Play(null, "tap LevelSkip"));
        Assert.Equal("LevelSkipped", PlayerPrefs.GetString("GameOver"));
    }

    [Fact]
    public void AWholeLevelFromSplashEarnsXpForTheShop()
    {
        // A full run from the splash: 1 second to the shop, the free first vehicle, level 1, then
        // both groups delivered at 100 each, so 200 XP shows on the result and again in the shop.
        var result = Play("Splash", "wait 1", "tap NextBtnFun", "tap LoadLevel 1", "wait 1",
            PickUp, "wait 7", DropOff, "wait 7", PickUpLast, "wait 7", DropOffLast, "wait 8", "show");
        Assert.Contains("scene: Game Over", result);
        Assert.Contains("totalEarningTxt \"200 XP\"", result);
        Assert.Contains("levelComplete", result);
        Assert.Contains("totalEarningTxt \"200 XP\"", Play(null, "tap HomeBtnFun", "show"));
    }
}
