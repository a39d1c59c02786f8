/*
 * Handles incoming multiplayer invitations. An invitation is accepted or offered only when its
 * variant matches StGoogleMulti.sycnVersion, so players on different versions never join the same
 * room.
 */
using UnityEngine;
using GooglePlayGames.BasicApi.Multiplayer;

public static class InvitationListener
{
    public static void OnInvitationReceived(Invitation _inv, bool _auto)
    {
        if (_inv.Variant == StGoogleMulti.sycnVersion)
        {
            // Auto-accept joins right away. Otherwise the invitation indicator is shown for the
            // player to respond.
            if (_auto)
            {
                MnGoogleMulti.ins.AcceptInvitation(_inv.InvitationId);
            }
            else
            {
                MnLoader.ins.invitationSprite.SetActive(true);
            }
        }
        else
        {
            MnPopup.ins.Show("Version Difference!");
            MnGoogleMulti.ins.DeclineInvitation(_inv.InvitationId);
        }
    }

}
