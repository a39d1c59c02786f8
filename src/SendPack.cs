/*
 * Routes serialized packs. They can be handled locally, broadcast to the room's other
 * participants, or sent to one participant.
 */
using UnityEngine;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames;

public static class SendPack
{

    public static void SendMessageToOthers(byte[] _data, bool _reliable)
    {
        // Sending is skipped when not in a room, which makes the online send paths do nothing
        // offline.
        if (StGoogleMulti.isInRoom)
        {
            PlayGamesPlatform.Instance.RealTime.SendMessageToAll(_reliable, _data);
        }
    }

    public static void SendMessageToMe(byte[] _data)
    {
        UsePack.UseBasePack(_data);
    }

    public static void SendMessageToAll(byte[] _data, bool _reliable)
    {
        // The sender handles its own pack first, then the same bytes go to everyone else.
        SendMessageToMe(_data);
        SendMessageToOthers(_data, _reliable);
    }

    public static void SendMessageTo(byte[] _data, Participant _participant, bool _reliable)
    {
        PlayGamesPlatform.Instance.RealTime.SendMessage(_reliable, _participant.ParticipantId, _data);
    }

}
