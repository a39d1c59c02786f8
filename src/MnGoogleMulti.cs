/*
 * Exposes Play Games sign-in and real-time room actions to UI and other scripts. Every room call
 * passes StGoogleMulti's single shared listener and sycnVersion as the variant, so matchmaking
 * pairs only players on the same version.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

public class MnGoogleMulti : MonoBehaviour {

    static MnGoogleMulti _ins;

    public static MnGoogleMulti ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = FindObjectOfType<MnGoogleMulti>();
            }
            return _ins;
        }
    }

    void Awake()
    {
        // Play Games is activated, and a silent sign-in attempted, as soon as this object awakes.
        StGoogleMulti.Initalize();
    }

    public void Login()
    {
        StGoogleMulti.Login();
    }

    public void Logout()
    {
        StGoogleMulti.Logout();
    }

    public void QuickGame()
    {
        // Both numbers are 1: exactly one automatched opponent, for a two-player room.
        PlayGamesPlatform.Instance.RealTime.CreateQuickGame(1, 1, StGoogleMulti.sycnVersion, StGoogleMulti.Listener());
    }

    public void InviteGame()
    {
        PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen(1, 1, StGoogleMulti.sycnVersion, StGoogleMulti.Listener());
    }

    public void AcceptFromInbox()
    {
        PlayGamesPlatform.Instance.RealTime.AcceptFromInbox(StGoogleMulti.Listener());
    }

    public void AcceptInvitation(string _invitationId)
    {
        PlayGamesPlatform.Instance.RealTime.AcceptInvitation(_invitationId, StGoogleMulti.Listener());
    }

    public void DeclineInvitation(string _invitationId)
    {
        PlayGamesPlatform.Instance.RealTime.DeclineInvitation(_invitationId);
        // After declining, any room is also left. LeaveRoom does this only when signed in.
        LeaveRoom();
    }

    public void LeaveRoom()
    {
        if (StGoogleMulti.isLogged)
        {
            PlayGamesPlatform.Instance.RealTime.LeaveRoom();
        }
    }



}
