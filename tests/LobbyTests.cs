/*
 * Starts in the lobby and clicks through its screens: sign-in, the garage grid with renting and
 * buying, painting, stat points, settings, boards and quitting. Each check then reads what the
 * command changed: labels, popups, the static save slots, or what reloads from PlayerPrefs. Every
 * test starts from the fresh slots and save folder that GameTest sets up, so the money, cristal
 * and stat points start at the values shown in the first tests.
 */
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class LobbyTests : GameTest {

    [Fact]
    public void StartUpLoadsTheLobbyWithSavesAndLabels() {
        // Level 1 is the lobby. The silent sign-in attempt is logged as failing, and the unlock
        // slot is already saved before any click.
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(MnStability.ins);
        Assert.False(StGoogleMulti.isLogged);
        Assert.Contains("sign-in (silent): False", log.ToString());
        Assert.True(PlayerPrefs.HasKey("slot1"));
        Assert.Equal("2000#$", Text("Money"));
        Assert.Equal("100##", Text("Cristal"));
        Assert.Equal("LEVEL 1", Text("Level"));
        Assert.Equal("100", Text("NextExp"));
    }

    [Fact]
    public void SignInAndOutFromTheLobbyButtons() {
        Run("click Login");
        Assert.True(StGoogleMulti.isLogged);
        Assert.False(Commands.Find("Login").activeInHierarchy);
        Run("click Logout");
        Assert.False(StGoogleMulti.isLogged);
        Assert.True(Commands.Find("Login").activeInHierarchy);
        Assert.False(Commands.Find("Logout").activeInHierarchy);
    }

    [Fact]
    public void GarageGridLocksHigherTiersAndPutsTheChoiceOnTheCar() {
        Run("click GarageButton");
        Assert.Equal("FREE", Text("SelectButton"));
        Assert.True(Commands.Find("SUPER").GetComponent<AssetBaseButton>().lockSprite.activeSelf);
        Assert.False(Commands.Find("MUSCLE").GetComponent<AssetBaseButton>().lockSprite.activeSelf);
        Run("click SUPER");
        // A locked higher tier shows its tier on the select button instead of a price.
        Assert.Equal("Tier 3", Text("SelectButton"));

        Run("click WHEEL", "click SPORT");
        Assert.Equal("BUY", Text("SelectButton"));
        CustomBuilder car = MnGarageUI.ins.garagePoint.customBuilder;
        // Picking a wheel changes only the garage preview car's table, at the Wheel index of row
        // 0. The player's own slot5 keeps 0 until the part is rented or bought.
        Assert.Equal(1, car.idTable.Get(0).GetValue((byte)BodyType.Wheel));
        Assert.Equal("SPORT", car.bodyBuilder.wheelsBuilder.wheels[0].wheelMaterial.GetComponent<AssetBase>().assetName);
        Assert.Equal(0, MnPlayer.ins.slot5.idTable.Get(0).GetValue((byte)BodyType.Wheel));
    }

    [Fact]
    public void RentingAndBuyingChargeTheirPricesStoreTheMinutesAndEquip() {
        Run("click GarageButton", "click MUSCLE", "click SelectButton", "click Rent7");
        Assert.Contains("600#$", Text("PopupText"));
        Run("click Accept");
        // A second Accept throws because the popup closed after the first, so the rent cannot be
        // charged twice.
        Assert.Equal("Accept is not shown", Assert.Throws<System.ArgumentException>(() => Run("click Accept")).Message);
        Assert.Equal(1400, StPlayer.GetCredits(CreditType.Money));
        // 2000 − 600 leaves 1400. The stored rent time is in minutes, 7 × 24 × 60 = 10080, kept in
        // row 0, column 0, value 1.
        Assert.Equal(10080, StPlayer.slot1.rTable.Get(0).Get(0).GetValue(1));
        Assert.Equal("7 DAYS", Text("SelectButton"));
        Assert.Equal(1, MnPlayer.ins.slot5.idTable.Get(0).GetValue(0));

        Run("click WHEEL", "click SPORT", "click SelectButton", "click Rent30", "click Accept");
        Assert.Equal(400, StPlayer.GetCredits(CreditType.Money));
        // The 30-day wheel rent costs 1000, leaving 400, and stores 30 × 24 × 60 = 43200 minutes
        // under the Wheel column.
        Assert.Equal(43200, StPlayer.slot1.rTable.Get(0).Get((byte)BodyType.Wheel).GetValue(1));

        Run("click SPOILER", "click DUCKTAIL", "click SelectButton", "click BuyCristal", "click Accept");
        // The spoiler is bought for 6 cristal, from 100 down to 94.
        Assert.Equal(94, StPlayer.GetCredits(CreditType.Cristal));
        Assert.Equal("OWNED", Text("SelectButton"));

        Run("click Sounds", "click ENGINE", "click V8", "click SelectButton", "click BuyMoney");
        Assert.Contains("4000#$", Text("PopupText"));
        Run("click Accept");
        Assert.Equal("You Don't Have Enough Credits..", Text("PopupText"));
        Assert.Equal(400, StPlayer.GetCredits(CreditType.Money));
        // The refused V8 purchase changes neither the money nor the engine sound's entry in row 1.
        Assert.Equal(0, StPlayer.slot1.rTable.Get(1).Get(0).GetValue(1));
        Assert.Equal("BUY", Text("SelectButton"));

        StPlayer.slot1 = new Slot1();
        StSaveLoad.Load(Slot.Unlocks, false);
        // After a reload from PlayerPrefs, the bought spoiler holds 65000, which marks ownership
        // rather than a timer.
        Assert.Equal(65000, StPlayer.slot1.rTable.Get(0).Get((byte)BodyType.Spoiler).GetValue(1));
    }

    [Fact]
    public void DraggingARingRecoloursTheCarAndApplyChargesAfterTheUnlock() {
        Run("click GarageButton", "click Paint", "click CAR");
        Material body = MnGarageUI.ins.garagePoint.customBuilder.bodyBuilder.colorBuilders[0].materials[0].renderer.material;
        Color before = body.color;
        Run("drag HueRingPivot 90");
        Assert.NotEqual(before, body.color);

        Run("click ApplyColor");
        Assert.Contains("Unlock Base Colors", Text("PopupText"));
        Run("click Accept");
        Assert.Contains("Apply This Color?\n1000#$", Text("PopupText"));
        Run("click Accept");
        // Both accepts together take 1001 from 2000. The colour then applied is the one the drag
        // set, and it is saved to slot6.
        Assert.Equal(999, StPlayer.GetCredits(CreditType.Money));
        Assert.Equal(body.color, MnPlayer.ins.slot6.colors[0].color);
        Assert.True(StPlayer.slot1.colors[0]);
        Assert.True(PlayerPrefs.HasKey("slot6"));
    }

    [Fact]
    public void StatPointsAreSpentWithinThoseEarned() {
        Run("click StatsButton");
        Assert.Equal("5", Text("StatPoints"));
        for (int i = 0; i < 6; i++) {
            Run("click SpeedAdd");
        }
        Run("click TorqueAdd");
        // Only five points are available, so the sixth SpeedAdd and the TorqueAdd change nothing.
        Assert.Equal(new byte[] { 5, 0 }, StPlayer.slot3.stats);
        Assert.Equal("0", Text("StatPoints"));
        Run("click SpeedRemove", "click TorqueRemove");
        // Removing torque at 0 does nothing. Only the speed point returns, so one point is free
        // again.
        Assert.Equal(new byte[] { 4, 0 }, StPlayer.slot3.stats);
        Assert.Equal("1", Text("StatPoints"));
        Assert.Equal("4", Text("SpeedStat"));
        Assert.True(PlayerPrefs.HasKey("slot3"));
    }

    [Fact]
    public void SettingsReadChangeAndSaveTheAdType() {
        Run("click SettingsButton");
        Assert.Equal("Race End", Commands.Find("AdsList").GetComponent<UIPopupList>().value);
        Run("slide AdsList Banner", "click SaveSettings");
        StPlayer.slot0 = new Slot0();
        // A fresh Slot0 is loaded back from the saved data, so the Banner value can only come from
        // the save.
        StSaveLoad.Load(Slot.Data, false);
        Assert.Equal(AdType.Banner, StPlayer.slot0.ad);
    }

    [Fact]
    public void BoardsAndAchievementsAskToSignInFirst() {
        Run("click Leaderboards");
        Assert.Contains("sign-in (prompt): True", log.ToString());
        Assert.DoesNotContain("PlayGames leaderboards", log.ToString());
        // The first click only prompted a sign-in. Once signed in, the same button opens the
        // boards.
        Run("click Leaderboards", "click DriftKing", "click Achievements");
        Assert.Contains("PlayGames leaderboards", log.ToString());
        Assert.Contains("PlayGames leaderboard YOUR_LEADERBOARD_ID_DRIFT_KING", log.ToString());
        Assert.Contains("PlayGames achievements", log.ToString());
    }

    [Fact]
    public void DebugLogShowsInDebugModeAndQuittingFlushesTheSaves() {
        MnDebug.ins.debugMode = true;
        Run("click Login");
        Assert.Contains("LoginCallback: True", MnDebug.ins.debugLabel.text);

        Run("click GarageButton", "click WHEEL", "click STOCK");
        // Either the file is absent or it lacks slot5, so the wheel change has not reached the
        // disk yet.
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")) && File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")).Contains("slot5"));
        Run("click GarageBack", "click Quit");
        Assert.Equal("QUIT?", Text("PopupText"));
        Run("click Accept");
        Assert.True(Host.hasQuit);
        Assert.True(MnLoader.ins.loadingSprite.activeSelf);
        // Accepting quit writes the pending save, including slot5, to the PlayerPrefs file.
        Assert.Contains("slot5", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")));
    }
}
