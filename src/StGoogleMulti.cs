/*
 * Shared Google Play Games state: sign-in status, room membership, room participants and this
 * device's network order. It activates the platform, registers invitation handling and manages
 * sign-in, loading player data after every sign-in attempt. One listener instance is shared by
 * every room request.
 */
using UnityEngine;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames;
using System.Collections.Generic;

public static class StGoogleMulti
{

    public static bool isLogged;

    public static bool isInRoom;

    static GoogleMultiListener _listener;

    /// <summary>
    /// Sent as the room variant and compared against incoming invitation variants, so only matching
    /// versions are paired.
    /// </summary>
    public static int sycnVersion = 15;

    public static List<Participant> participants = new List<Participant>();

    /// <summary>
    /// Index of this device in the room's participant list, set when a room connects. It is stamped
    /// on outgoing packs and selects the local avatar slot.
    /// </summary>
    public static byte myNetworkOrder = 0;

    public static GoogleMultiListener Listener()
    {
        // Lazily creates the listener so every room call reuses the same instance.
        if(_listener==null)
        {
            _listener = new GoogleMultiListener();
        }
        return _listener;
    }

    public static bool isOnline()
    {
        // Only checks device reachability, not whether Play Games is signed in.
        if (Application.internetReachability != NetworkReachability.NotReachable)
            return true;

        return false;
    }



    public static void Initalize()
    {

        PlayGamesPlatform.DebugLogEnabled = false;

        PlayGamesPlatform.Activate();

        PlayGamesPlatform.Instance.RegisterInvitationDelegate(InvitationListener.OnInvitationReceived);

        // The silent attempt (true) signs in without showing UI when it can. Login() passes false
        // to allow the interactive flow.
        SilentLogin();

    }



    public static void SilentLogin()
    {
        PlayGamesPlatform.Instance.Authenticate(LoginCallback, true);
    }

    public static void Login()
    {
        PlayGamesPlatform.Instance.Authenticate(LoginCallback, false);
    }

    static void LoginCallback(bool _success)
    {
        MnDebug.ins.Log("LoginCallback: " + _success);

        isLogged = _success;
        UpdateLoginButton();

        // Player data loads whether or not sign-in succeeded.
        StPlayer.LoadAll(true);
    }

    public static void Logout()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
        isLogged = false;
        UpdateLoginButton();
    }

    static void UpdateLoginButton()
    {
        // The lobby UI exists only in some scenes, so its button is updated only when an instance
        // is found.
        if (MnLobbyUI.ins)
        {
            MnLobbyUI.ins.UpdateLoginButton();
        }
    }

}
