using Xunit;

public class JoinTests : GameTest {

    [Fact]
    public void AMechanicalPartShowsItsBonusLabels() {
        Run("click GarageButton", "click MUSCLE");
        Assert.Equal("10", Text("SpeedBonus"));
        Assert.Equal("20", Text("TorqueBonus"));
        Run("click COUPE");
        Assert.Equal("0", Text("SpeedBonus"));
    }

    [Fact]
    public void ClosingADriftRaceGrantsTheBoardsRewardsAndALevelUp() {
        StPlayer.slot0.exp = 50;
        StartRace();
        UnityEngine.Host.Wait(30);
        Assert.Equal(2, StPlayer.slot0.lvl);
        Assert.Equal(10, StPlayer.slot0.exp);
        Assert.Equal(6, StPlayer.slot3.tStats);
        Assert.Equal(2500, StPlayer.GetCredits(CreditType.Money));
        Assert.Equal(105, StPlayer.GetCredits(CreditType.Cristal));
        Assert.Equal("CONGRATULATIONS\nLEVEL 2\nSTAT +1", Text("PopupText"));
        Assert.Equal("60Exp", Text("RewardExp"));
    }
}
