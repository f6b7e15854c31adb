/*
 * Checks the splash hand-off to the shop and that bad command lines are reported and skipped
 * rather than ending the run.
 */
using Xunit;

public class PlayerTests : Game
{
    [Fact]
    public void SplashGivesWayToVehicleSelection()
    {
        var screen = Play("Splash", "wait 1", "show");
        Assert.Contains("scene: Vehicle Selection", screen);
        Assert.Contains("== Vehicle Selection", screen);
        Assert.Contains("totalEarningTxt \"0 XP\"", screen);
    }

    [Fact]
    public void UnreadableLinesAndMissingHandlersGetAMessageAndTheRunGoesOn()
    {
        // drive 1 2 lacks the heading and LoadLevel has no button in this scene; the closing
        // RightFun and show prove the run went on.
        var screen = Play("Vehicle Selection", "fly away", "tap LoadLevel", "drive 1 2", "tap RightFun", "show");
        Assert.Contains("? not a command: fly away", screen);
        Assert.Contains("? no button for LoadLevel in Vehicle Selection", screen);
        Assert.Contains("? not a command: drive 1 2", screen);
        Assert.Contains("vehicleList[1]", screen);
    }
}
