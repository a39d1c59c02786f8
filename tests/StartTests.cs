using GooglePlayGames;
using UnityEngine;
using Xunit;

public class StartTests : GameTest {

    [Fact]
    public void StartUpLoadsTheLobbyWithSavesAndLabels() {
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(MnStability.ins);
        Assert.False(StGoogleMulti.isLogged);
        Assert.Contains("sign-in (silent): False", log.ToString());
        Assert.True(Commands.Find("Login").activeInHierarchy);
        Assert.False(Commands.Find("Logout").activeInHierarchy);
        Assert.Equal("2000#$", Text("Money"));
        Assert.Equal("100##", Text("Cristal"));
        Assert.Equal("LEVEL 1", Text("Level"));
        Assert.True(PlayerPrefs.HasKey("slot1"));
    }
}
