/*
 * Receives the real-time multiplayer callbacks for rooms created or joined through
 * StGoogleMulti.Listener(). On a successful connection it records the participants and this
 * device's index among them, which becomes the sender order stamped on every outgoing pack. Every
 * received message, reliable or not, is handed straight to UsePack.
 */
using UnityEngine;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames;

/// <summary>
/// A connected room starts the online race and leaving it ends the online state; received
/// messages are acted on.
/// </summary>
public class GoogleMultiListener : RealTimeMultiplayerListener {

    public void OnRoomSetupProgress(float percent)
    {

    }

    public void OnRoomConnected(bool success)
    {
        if (success)
        {
            StGoogleMulti.isInRoom = true;
            StGoogleMulti.participants = PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants();
            // The order is this player's index in the connected participant list. Each device uses
            // the same index to choose which avatarController slot a pack's senderOrder drives.
            StGoogleMulti.myNetworkOrder = (byte)StGoogleMulti.participants.IndexOf(PlayGamesPlatform.Instance.RealTime.GetSelf());
            MnGame.ins.isOnlineRace = true;
            // Online races are played in drift mode.
            MnGame.ins.SetDriftMode();
        }
        else
        {
            MnPopup.ins.CheckConnection();
        }
    }

    public void OnLeftRoom()
    {
        StGoogleMulti.isInRoom = false;
        MnGame.ins.isOnlineRace = false;
    }

    public void OnPeersConnected(string[] participantIds)
    {

    }

    public void OnPeersDisconnected(string[] participantIds)
    {

    }

    public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
    {

        UsePack.UseBasePack(data);

    }




}
