/*
 * Drives the game through the shared command runner and checks that a choice made on one screen
 * carries into the next: a garage part's bonus into the race car, race rewards into the save
 * slots, leaving a room into a bot race, and the ad setting into the logged ad calls.
 */
using Xunit;

public class JoinTests : GameTest {

    [Fact]
    public void AMechanicalPartShowsItsBonusAndTheNextRaceGetsIt() {
        Run("click GarageButton", "click MUSCLE");
        Assert.Equal("10", Text("SpeedBonus"));
        Assert.Equal("20", Text("TorqueBonus"));
        Run("click COUPE");
        Assert.Equal("0", Text("SpeedBonus"));
        Run("click MUSCLE", "click SelectButton", "click Rent7", "click Accept", "click GarageBack", "click OfflineDrift");
        // The expected 720 is 600 × 1.2, which matches the MUSCLE body's torque bonus of 20 read
        // as a twenty percent rise.
        Assert.Equal(600 * 1.2f, Commands.PlayerCar().GetComponent<Engine>().baseMaxTorque, 3);
    }

    [Fact]
    public void ClosingADriftRaceGrantsTheBoardsRewardsAndALevelUp() {
        StPlayer.slot0.exp = 50;
        StartRace();
        UnityEngine.Host.Wait(30);
        // From 50 exp, the reward of 60 makes 110, which passes the 100 needed for level 2 and
        // leaves 10; money rises from 2000 to 2500 and cristal from 100 to 105.
        Assert.Equal(2, StPlayer.slot0.lvl);
        Assert.Equal(10, StPlayer.slot0.exp);
        Assert.Equal(6, StPlayer.slot3.tStats);
        Assert.Equal(2500, StPlayer.GetCredits(CreditType.Money));
        Assert.Equal(105, StPlayer.GetCredits(CreditType.Cristal));
        Assert.Equal("CONGRATULATIONS\nLEVEL 2\nSTAT +1", Text("PopupText"));
        Assert.Equal("60Exp", Text("RewardExp"));
    }

    [Fact]
    public void LeavingAnOnlineRaceByItsMenuLeavesTheRoomSoTheNextDriftHasItsBot() {
        Run("click Login", "click QuickGame", "click Menu");
        Assert.False(StGoogleMulti.isInRoom);
        Assert.False(MnGame.ins.isOnlineRace);
        Run("click OfflineDrift");
        // An empty label, unlike the "Online Race" label a room shows, means the race did not
        // start as online.
        Assert.Equal("", Text("MainLabel"));
        Assert.True(MnLevel.ins.avatarObject[0] && MnLevel.ins.avatarObject[1]);
        Assert.True(MnLevel.ins.avatarController[1 - StGoogleMulti.myNetworkOrder].GetComponent<BotControl>().enabled);
    }

    [Fact]
    public void TheSavedAdIsLoadedAndABannerShowsInTheLobbyOnly() {
        Run("click OfflineDrift");
        string text = log.ToString();
        // IndexOf gives -1 for a missing line, so this range needs the load to be logged, and
        // logged before the show.
        Assert.InRange(text.IndexOf("AdMob: load interstitial"), 0, text.IndexOf("AdMob: show interstitial"));

        Run("click Menu", "click SettingsButton", "slide AdsList Banner", "click SaveSettings");
        Assert.Contains("AdMob: load banner", log.ToString());
        // The log is cleared so that the checks below see only output written after this point.
        log.GetStringBuilder().Clear();
        Run("click SettingsBack", "click OfflineDrift");
        Assert.Contains("AdMob: hide banner", log.ToString());
        Assert.DoesNotContain("AdMob: show interstitial", log.ToString());
        Run("click Menu");
        Assert.Contains("AdMob: show banner", log.ToString());
        Run("click SettingsButton", "slide AdsList Race End", "click SaveSettings", "click SettingsBack");
        log.GetStringBuilder().Clear();
        Run("click OfflineDrift");
        Assert.Contains("AdMob: hide banner", log.ToString());
    }
}
