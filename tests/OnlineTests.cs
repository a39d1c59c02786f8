/*
 * Tests the online paths against the PlayGames real-time double. Peer feeds serialized packs into
 * the game as if the opponent had sent them, and the double's sent list records what the game
 * sends out. Most tests log in, join or build a room, then check the room flags, the loaded level,
 * and how the opponent's car reacts to each kind of pack.
 */
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class OnlineTests : GameTest {

    static void Peer(BasePack pack) {
        // Packs pass through the same serializer the game uses, so a header or layout change
        // affects these tests too.
        PlayGamesPlatform.Instance.RealTime.DeliverFromOpponent(PackSerializer.Serialize(pack));
    }

    static FloatPack Floats(PackID id, byte subID, params float[] values) {
        FloatPack pack = new FloatPack();
        pack.packID = (byte)id;
        pack.subID = subID;
        pack.data.AddRange(values);
        return pack;
    }

    /// <summary>
    /// A quick game whose opponent (order 0) has sent its spawn, colour and stats packs.
    /// </summary>
    static GameObject JoinWithOpponent() {
        Run("click Login", "click QuickGame");
        object[] slots = { new Slot5(), MnPlayer.ins.botSlot6 };
        for (byte i = 0; i < 3; i++) {
            BytePack pack = new BytePack();
            pack.packID = (byte)PackID.SubSlotPack;
            pack.subID = i;
            // The third pack carries two zero bytes, and the first two carry the serialized
            // objects themselves.
            pack.data = i < 2 ? StSerializer.SerializeObj(slots[i]).ToList() : new List<byte> { 0, 0 };
            Peer(pack);
        }
        // The opponent holds order 0, so its car is avatar 0, and the player joins as order 1.
        return MnLevel.ins.avatarObject[0];
    }

    [Fact]
    public void RoomCallsJoinInviteInboxAcceptDeclineAndLeave() {
        Run("click Login", "click Invite");
        Assert.True(StGoogleMulti.isInRoom);
        Assert.Equal("Online Race", Text("MainLabel"));
        MnGoogleMulti.ins.LeaveRoom();
        Assert.False(StGoogleMulti.isInRoom);
        Assert.False(MnGame.ins.isOnlineRace);

        Run("click Menu", "click Inbox");
        Assert.True(StGoogleMulti.isInRoom);
        MnGoogleMulti.ins.DeclineInvitation("invitation-2");
        Assert.Contains("decline invitation invitation-2", log.ToString());
        Assert.False(StGoogleMulti.isInRoom);
        MnGoogleMulti.ins.AcceptInvitation("invitation-3");
        Assert.True(StGoogleMulti.isInRoom);
    }

    [Fact]
    public void InvitationsOfThisVersionJoinAndOthersAreDeclined() {
        // Version 14 gets a popup and is declined, so no room is joined.
        Run("click Login", "invite 14 true");
        Assert.Equal("Version Difference!", Text("PopupText"));
        Assert.Contains("decline invitation", log.ToString());
        Assert.False(StGoogleMulti.isInRoom);
        // With the flag false, a matching version only shows the invitation sprite. With it true,
        // the game joins and loads level 2.
        Run("click OK", "invite 15 false");
        Assert.True(MnLoader.ins.invitationSprite.activeSelf);
        Assert.False(StGoogleMulti.isInRoom);
        Run("invite 15 true");
        Assert.True(StGoogleMulti.isInRoom);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void AConnectedRoomStartsTheOnlineRaceAndAFailedOneAsksToCheck() {
        Run("click QuickGame");
        // Without a login the quick game fails, the game stays in the lobby at level 1 and shows
        // the connection popup.
        Assert.Equal("Please Check Your Connection", Text("PopupText"));
        Assert.Equal(1, Application.loadedLevel);
        Run("click OK", "click Login", "click QuickGame");
        Assert.True(StGoogleMulti.isInRoom);
        Assert.True(MnGame.ins.isOnlineRace);
        Assert.Equal(2, StGoogleMulti.participants.Count);
        Assert.Equal(1, StGoogleMulti.myNetworkOrder);
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(MnLevel.ins.avatarController[1].isMine);
        // A position pack with no assertion after it, so the test only requires that handling it
        // does not throw.
        Peer(Floats(PackID.SubSyncPack, (byte)SubSyncPack.PosSync, 8f, 5f));
    }

    [Fact]
    public void InputsAndSpawnAreSentAndTheOpponentsPacksDriveItsCar() {
        GameObject opponent = JoinWithOpponent();
        List<byte[]> sent = PlayGamesPlatform.Instance.RealTime.sent;
        BasePack[] spawn = sent.Take(3).Select(PackSerializer.Deserialize).ToArray();
        // The player's own three spawn packs go out first, with subIDs 0 to 2 and sender order 1.
        Assert.All(spawn, p => Assert.Equal(((byte)PackID.SubSlotPack, 1), (p.packID, p.senderOrder)));
        Assert.Equal(new byte[] { 0, 1, 2 }, spawn.Select(p => p.subID));
        Assert.False(opponent.GetComponent<AvatarController>().isMine);
        Assert.False(opponent.GetComponent<BotControl>().enabled);

        sent.Clear();
        Run("key W down");
        FloatPack gas = (FloatPack)PackSerializer.Deserialize(sent.Last());
        // Pressing W sends a Gas function pack carrying the value 1 from order 1.
        Assert.Equal(((byte)AvatarFunctions.Gas, 1, 1f), (gas.subID, gas.senderOrder, gas.data[0]));
        Peer(Floats(PackID.AvatarFunctions, (byte)AvatarFunctions.Gas, 1f));
        Assert.Equal(1f, opponent.GetComponent<Engine>().gas);

        Run("click Ready");
        // Byte 0 of a serialized pack is its kind, so bytes 1 and 2 are the pack ID and subID.
        Assert.Contains(sent, d => d[1] == (byte)PackID.SubSyncPack && d[2] == (byte)SubSyncPack.TimerSync);
        Peer(Floats(PackID.SubSyncPack, (byte)SubSyncPack.TimerSync, 3f));
        // A received timer of 3 sets the warm-up counter to 3 or less, and 3.1 seconds later the
        // race runs.
        Assert.True(MnRace.ins.counter <= 3f);
        Run("wait 3.1");
        Assert.True(MnRace.ins.isRacing);
        Peer(Floats(PackID.SubSyncPack, (byte)SubSyncPack.TimerSync, 0.1f));
        // A timer sync that arrives during the race does not pull the race counter down to 0.1.
        Assert.True(MnRace.ins.counter > 20f);
        Assert.Contains(sent, d => d[1] == (byte)PackID.SubSyncPack && d[2] == (byte)SubSyncPack.PosSync);

        Peer(Floats(PackID.SubSyncPack, (byte)SubSyncPack.PosSync, opponent.transform.position.z + 8f, 5f));
        Assert.Equal(2f, opponent.transform.position.z, 3);
        // The sent position lies 8 ahead of the car, and the car ends at z 2 while the velocity is
        // taken as sent.
        Assert.Equal(5f, opponent.rigidbody.velocity.z);
    }

    [Fact]
    public void AResetCarPackFromTheOpponentResetsItsCar() {
        GameObject opponent = JoinWithOpponent();
        opponent.transform.rotation = Quaternion.Euler(0, 30, 60);
        opponent.rigidbody.velocity = new Vector3(4, 0, 4);
        FunctionPack reset = new FunctionPack();
        reset.packID = (byte)PackID.AvatarFunctions;
        reset.subID = (byte)AvatarFunctions.ResetCar;
        Peer(reset);
        // The reset zeroes velocity and roll (z) but keeps the 30 degree heading (y).
        Assert.Equal(Vector3.zero, opponent.rigidbody.velocity);
        Assert.Equal(0f, opponent.transform.rotation.eulerAngles.z, 2);
        Assert.Equal(30f, opponent.transform.rotation.eulerAngles.y, 2);
    }
}
