using UnityEngine;
using GooglePlayGames.BasicApi.Multiplayer;

/// <summary>
/// Room callbacks are left empty; only received messages are acted on.
/// </summary>
public class GoogleMultiListener : RealTimeMultiplayerListener {

    public void OnRoomSetupProgress(float percent)
    {

    }

    public void OnRoomConnected(bool success)
    {

    }

    public void OnLeftRoom()
    {

    }

    public void OnPeersConnected(string[] participantIds)
    {

    }

    public void OnPeersDisconnected(string[] participantIds)
    {

    }

    public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
    {

        // Reliable and unreliable messages take the same path, and the sender id is not used.
        UsePack.UseBasePack(data);

    }




}
