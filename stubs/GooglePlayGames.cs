// Stand-in for the Google Play Games service: sign-in, leaderboards, achievements and real-time rooms, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Imitates the Play Games plugin in memory. The real service talks to Google's servers and
    /// shows its own sign-in, leaderboard and achievement screens; here these calls only change
    /// fields and write to the log. Real-time messages are kept in sent instead of going to other
    /// players.
    /// </summary>
    public interface RealTimeMultiplayerListener
    {
        void OnRoomSetupProgress(float percent);
        void OnRoomConnected(bool success);
        void OnLeftRoom();
        void OnPeersConnected(string[] participantIds);
        void OnPeersDisconnected(string[] participantIds);
        void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
    }

    public class Invitation
    {
        public string InvitationId { get; }
        public int Variant { get; }

        public Invitation(string id, int variant) { InvitationId = id; Variant = variant; }
    }

    public class Participant : IComparable<Participant>
    {
        public string ParticipantId { get; }

        public Participant(string id) { ParticipantId = id; }
        public int CompareTo(Participant other) => string.CompareOrdinal(ParticipantId, other.ParticipantId);
    }

    /// <summary>Real-time rooms: a signed-in player always finds one stand-in opponent at once.</summary>
    public class RealTimeClient
    {
        /// <summary>Every message sent, in order.</summary>
        public List<byte[]> sent = new List<byte[]>();

        readonly PlayGamesPlatform platform;
        readonly Participant self = new Participant("player");
        List<Participant> room;
        RealTimeMultiplayerListener roomListener;

        public RealTimeClient(PlayGamesPlatform platform) { this.platform = platform; }

        public void CreateQuickGame(int minOpponents, int maxOpponents, int variant, RealTimeMultiplayerListener listener)
            => Join("quick game (variant " + variant + ")", listener);
        public void CreateWithInvitationScreen(int minOpponents, int maxOpponents, int variant, RealTimeMultiplayerListener listener)
            => Join("invitation screen (variant " + variant + ")", listener);
        public void AcceptFromInbox(RealTimeMultiplayerListener listener) => Join("invitation inbox", listener);
        public void AcceptInvitation(string invitationId, RealTimeMultiplayerListener listener)
            => Join("accept invitation " + invitationId, listener);

        void Join(string how, RealTimeMultiplayerListener listener)
        {
            if (!platform.IsAuthenticated())
            {
                Debug.Log("RealTime " + how + ": not signed in");
                listener.OnRoomConnected(false);
                return;
            }
            // The real service matches players over the network and reports setup progress. Here
            // the room forms at once with one opponent, OnRoomSetupProgress is never called, and
            // the opponent counts are ignored.
            room = new List<Participant> { self, new Participant("opponent") };
            roomListener = listener;
            Debug.Log("RealTime " + how + ": room with You and Opponent");
            listener.OnRoomConnected(true);
        }

        public void DeclineInvitation(string invitationId) => Debug.Log("RealTime decline invitation " + invitationId);

        public void LeaveRoom()
        {
            if (room == null) return;
            RealTimeMultiplayerListener listener = roomListener;
            room = null;
            roomListener = null;
            Debug.Log("RealTime left room");
            listener.OnLeftRoom();
        }

        public Participant GetSelf() => self;

        /// <summary>The room's participants sorted by id; empty outside a room.</summary>
        public List<Participant> GetConnectedParticipants()
        {
            List<Participant> list = room == null ? new List<Participant>() : new List<Participant>(room);
            list.Sort();
            return list;
        }

        public void SendMessageToAll(bool reliable, byte[] data) => Send(reliable, "all", data);
        public void SendMessage(bool reliable, string participantId, byte[] data) => Send(reliable, participantId, data);

        void Send(bool reliable, string to, byte[] data)
        {
            sent.Add(data);
            Debug.Log("RealTime send " + (reliable ? "reliable" : "unreliable") + " to " + to + ": " + BitConverter.ToString(data));
        }

        /// <summary>Host only: bytes from the opponent reach the room's listener (nothing outside a room).</summary>
        public void DeliverFromOpponent(byte[] data, bool reliable = true)
        {
            if (room != null) roomListener.OnRealTimeMessageReceived(reliable, "opponent", data);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());
        public static bool DebugLogEnabled;

        public readonly RealTimeClient RealTime;

        /// <summary>Best score a board.</summary>
        public Dictionary<string, long> scores = new Dictionary<string, long>();

        /// <summary>Reported progress by achievement id.</summary>
        public Dictionary<string, double> achievements = new Dictionary<string, double>();

        bool signedIn;
        InvitationReceivedDelegate invitationDelegate;

        PlayGamesPlatform() { RealTime = new RealTimeClient(this); }

        public static PlayGamesPlatform Activate() => (PlayGamesPlatform)(Social.Active = Instance);

        /// <summary>Host only: a fresh Instance (no sign-in, room, records or delegate) and no active platform.</summary>
        public static void Reset() { instance = null; Social.Active = null; }

        /// <summary>Silent sign-in succeeds only after a sign-in by the prompt in this run; the prompt always succeeds.</summary>
        public void Authenticate(Action<bool> callback, bool silent)
        {
            // A prompt sign-in here always succeeds, with no account screen.
            if (!silent) signedIn = true;
            Debug.Log("PlayGames sign-in (" + (silent ? "silent" : "prompt") + "): " + signedIn);
            callback(signedIn);
        }

        public bool IsAuthenticated() => signedIn;

        public void SignOut() { signedIn = false; Debug.Log("PlayGames signed out"); }

        public void ShowLeaderboardUI()
            => Debug.Log("PlayGames leaderboards: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));

        public void ShowLeaderboardUI(string boardId)
        {
            scores.TryGetValue(boardId, out long best);
            Debug.Log("PlayGames leaderboard " + boardId + ": " + best);
        }

        public void ShowAchievementsUI()
            => Debug.Log("PlayGames achievements: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")));

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // Keeps the higher score for each board. The real service follows each leaderboard's
            // own order, which may rank lower scores first.
            if (!scores.TryGetValue(board, out long best) || score > best) scores[board] = score;
            callback(true);
        }

        public void ReportProgress(string id, double progress, Action<bool> callback) { achievements[id] = progress; callback(true); }

        public void RegisterInvitationDelegate(InvitationReceivedDelegate d) => invitationDelegate = d;

        /// <summary>Host only: an invitation arrives for the registered delegate.</summary>
        public void DeliverInvitation(Invitation invitation, bool autoAccept)
        {
            if (invitationDelegate == null) Debug.Log("PlayGames invitation " + invitation.InvitationId + ": no delegate registered");
            else invitationDelegate(invitation, autoAccept);
        }
    }
}
