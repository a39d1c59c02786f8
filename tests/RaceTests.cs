/*
 * Plays offline races and drives the player's car with the runner's key, tilt, click, drag and
 * wait commands, along with direct SendMessage calls. Host.Wait advances game time, so counters,
 * nitrous and combos can be checked at exact seconds. The bot always holds the slot opposite the
 * player's network order, 1 − myNetworkOrder.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest {

    [Fact]
    public void OfflineDriftRaceGoesFromReadyThroughWarmUpToTheBoard() {
        // An empty bot colour list must not stop the level from loading.
        MnPlayer.ins.botSlot6.colors = new MetalColor[0];
        Run("click OfflineDrift");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Contains("AdMob: show interstitial", log.ToString());
        Assert.Equal("READY", Text("Ready"));
        byte me = StGoogleMulti.myNetworkOrder;
        AvatarController bot = MnLevel.ins.avatarController[1 - me];
        Assert.True(MnLevel.ins.avatarController[me].isMine);
        Assert.True(bot.GetComponent<BotControl>().enabled);
        Assert.Equal("COUPE", Commands.PlayerCar().GetComponentInChildren<BodyBuilder>().GetComponent<AssetBase>().assetName);
        // The bot's body comes from row 0 of botSlot5, while the player keeps the free COUPE.
        Assert.Equal(MnPlayer.ins.botSlot5.idTable.Get(0).GetValue(0), bot.GetComponentInChildren<BodyBuilder>().GetComponent<AssetBase>().assetID);

        Run("click Ready");
        Assert.Equal("WARM UP!", Text("MainLabel"));
        // The bot waits through warm-up with no gas, then drives at full gas once racing begins.
        Assert.Equal(0f, bot.GetComponent<Engine>().gas);
        Host.Wait(7);
        Assert.True(MnRace.ins.isRacing);
        Assert.Equal("30", Text("SmallTimer"));
        Assert.Equal(1f, bot.GetComponent<Engine>().gas);
        // The 30 seconds match the small timer's starting value, and when they run out the drift
        // board opens.
        Host.Wait(30);
        Assert.False(MnRace.ins.isRacing);
        Assert.True(MnDriftBoard.ins.window.activeSelf);
    }

    [Fact]
    public void KeysWheelButtonsAndTiltDriveThePlayersCar() {
        Run("tilt 0.3", "click OfflineDrift", "click Ready");
        Engine engine = Commands.PlayerCar().GetComponent<Engine>();
        Assert.Equal(0f, engine.steer);
        Run("tilt 0.5");
        // The tilt of 0.3 read at the start acts as zero, so a tilt of 0.5 steers by 0.5 − 0.3 =
        // 0.2.
        Assert.Equal(0.2f, engine.steer, 3);

        Run("key W down");
        Assert.Equal(1f, engine.gas);
        Run("key W up", "key S down");
        Assert.Equal(-1f, engine.gas);
        Run("key S up", "key Space down");
        Assert.Equal(1f, engine.handBreak);
        Run("key Space up", "click ClientController Break 1");
        Assert.Equal(0f, engine.handBreak);
        // The Break button sets the foot brake, not the hand brake.
        Assert.Equal(1f, engine.brake);

        Commands.Find("SteeringWheel").SendMessage("OnDrag", new Vector2(240, 0));
        Assert.Equal(-0.5f, engine.steer);
        Commands.Find("ClientController").SendMessage("ManuelGear", 3);
        Assert.Equal(3, engine.gear);

        Commands.PlayerCar().transform.rotation = Quaternion.Euler(0, 90, 40);
        Commands.PlayerCar().rigidbody.velocity = new Vector3(3, 0, 3);
        Run("key R down");
        Assert.Equal(Vector3.zero, Commands.PlayerCar().rigidbody.velocity);
        // Key R resets the car: velocity goes to zero and the 40 degree roll to 0.
        Assert.Equal(0f, Commands.PlayerCar().transform.rotation.eulerAngles.z, 2);

        Run("click ClientController Horn");
        Assert.True(Commands.PlayerCar().GetComponentInChildren<SoundBuilder>().soundSource[(int)SoundType.Horn].isPlaying);
    }

    [Fact]
    public void NitrousIsSpentOverTimeWithItsNeedleAndLights() {
        StartRace();
        Engine engine = Commands.PlayerCar().GetComponent<Engine>();
        GameObject lights = Commands.PlayerCar().GetComponentInChildren<BodyBuilder>().nosLights;
        Commands.Find("ClientController").SendMessage("NOSButton", 1f);
        Assert.Equal(1f, engine.nos);
        Assert.True(lights.activeSelf);
        Host.Wait(1);
        // The tank starts at 100, as GameTest sets it, and drains 20 per second while the button
        // is held, so one second leaves 80.
        Assert.Equal(80f, StPlayer.nos, 0);
        // The needle angle is nos × 1.8, so a full tank of 100 points it at 180 degrees.
        Assert.Equal(StPlayer.nos * 1.8f, Commands.Find("NOSNeedle").transform.localEulerAngles.z, 0);
        Host.Wait(5);
        // Five more seconds would drain another 100, so the tank stops at 0 and the boost and
        // lights turn off.
        Assert.Equal(0f, StPlayer.nos);
        Assert.Equal(0f, engine.nos);
        Assert.False(lights.activeSelf);
        Run("click ClientController NOSButton 1");
        // With an empty tank, the button no longer turns the boost on.
        Assert.Equal(0f, engine.nos);
    }

    [Fact]
    public void SlidingBuildsAComboThatAPauseClosesAndABumpCrashes() {
        // The 8 seconds cover the 7-second warm-up plus one second of sliding. The login lets the
        // achievement below be recorded.
        Run("click Login", "click OfflineDrift", "click Ready", "slide-car 20 20", "wait 8");
        Assert.Equal("x1", Text("Multiplier"));
        float firstSlide = MnControlUI.ins.curTotalDriftBonus;
        // A straight move and then a new slide, both within the combo, raise the multiplier to x2.
        Run("slide-car 0 20", "slide-car 20 20");
        Assert.Equal("x2", Text("Multiplier"));
        Run("wait 5", "slide-car 0 20", "wait 2.1");
        Assert.Equal(0f, MnControlUI.ins.curTotalDriftBonus);
        // The wait lets the combo end, so its bonus moves into the total, and the doubled
        // multiplier makes that total more than twice the first slide.
        Assert.True(MnControlUI.ins.totalDriftBonus > 2 * firstSlide);
        Assert.StartsWith("PERFECT", Text("DriftEnd"));
        Assert.Contains("YOUR_ACHIEVEMENT_ID_PERFECT_DRIFT", PlayGamesPlatform.Instance.achievements.Keys);

        long total = Mathf.CeilToInt(MnControlUI.ins.totalDriftBonus);
        Run("slide-car 20 20");
        Commands.PlayerCar().GetComponentInChildren<BodyCollider>().SendMessage("OnCollisionEnter", new Collision());
        Assert.Equal("CRASH!!", Text("DriftEnd"));
        // A crash during a slide ends the combo without adding its bonus, so the total stays as it
        // was.
        Assert.Equal(total, MnControlUI.ins.totalDriftBonus);
        Run("click Pause", "click QuitRace");
        // Quitting from the pause menu submits the total, rounded up, to the drift leaderboard.
        Assert.Equal(total, PlayGamesPlatform.Instance.scores["YOUR_LEADERBOARD_ID_DRIFT_KING"]);
    }

    [Fact]
    public void PauseFreezesTheRaceAndItsButtonsRestartOrGoToTheMenu() {
        StartRace();
        Run("slide-car 0 10", "click Pause");
        Assert.True(Commands.Find("PauseMenu").activeSelf);
        Assert.True(Commands.PlayerCar().rigidbody.isKinematic);
        float counter = MnRace.ins.counter;
        Run("wait 1");
        // While paused, the car is kinematic and the race counter does not move over a second of
        // wait.
        Assert.Equal(counter, MnRace.ins.counter);
        Run("click Resume");
        Assert.False(Commands.PlayerCar().rigidbody.isKinematic);
        // Resuming restores the velocity the car had before the pause, (0, 0, 10).
        Assert.Equal(new Vector3(0, 0, 10), Commands.PlayerCar().rigidbody.velocity);

        Run("click Pause", "click Restart");
        Assert.Equal(2, Application.loadedLevel);
        Assert.False(MnRace.ins.isRacing);
        // Restart reloads the race level back at the ready window without going through the menu.
        Assert.True(Commands.Find("ReadyWindow").activeSelf);
        Assert.False(MnLoader.ins.loadingSprite.activeSelf);
        Run("click Menu");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void CarsAreSetUpForTheirRaceMode() {
        Run("click GarageButton");
        Engine garage = MnGarageUI.ins.garagePoint.customBuilder.engine;
        Assert.False(garage.autoGear);
        // The garage car uses a manual gearbox and the base torque of 400.
        Assert.Equal(400f, garage.baseMaxTorque);

        StPlayer.slot3.stats = new byte[] { 20, 0 };
        Run("click GarageBack", "click OfflineDrift");
        Engine engine = Commands.PlayerCar().GetComponent<Engine>();
        Assert.True(engine.enabled);
        Assert.True(engine.autoGear);
        // With the speed stat at 20, the drift car reaches 600 torque and a top speed of 60.
        Assert.Equal(600f, engine.maxTorque);
        Assert.Equal(60f, engine.maxSpeed, 3);
        Assert.Equal(0.9f, engine.wheels[0].wheelCollider.sidewaysFriction.stiffness);
        Assert.Equal(0.6f, engine.wheels[3].GetComponent<WheelFriction>().gripForce);
        Assert.Equal(new Vector3(0, -0.3f, 0.1f), Commands.PlayerCar().rigidbody.centerOfMass);
        Rigidbody shell = Commands.PlayerCar().GetComponentInChildren<BodyCollider>().rigidbody;
        Assert.Equal(RigidbodyConstraints.FreezeAll, shell.constraints);
        // The body's collider rigidbody is frozen and ignores gravity.
        Assert.False(shell.useGravity);

        MnRace.ins.raceMode = RaceMode.Drag;
        GameObject drag = (GameObject)Object.Instantiate(MnAssets.ins.carBase);
        CustomBuilder builder = drag.GetComponentInChildren<CustomBuilder>();
        builder.idTable = new ByteTable();
        builder.BuildAll();
        // Drag mode builds a fresh car from an empty table, and that car gets a different freeze,
        // a manual gearbox and more grip.
        Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY, drag.rigidbody.constraints);
        Assert.False(builder.engine.autoGear);
        Assert.Equal(1.2f, builder.engine.wheels[0].GetComponent<WheelFriction>().gripForce);
    }
}
