/*
 * Opens Play Games leaderboards and submits the total drift score when signed in. If not signed
 * in, opening a board starts sign-in instead.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using System;

public static class StLeaderBoards
{

    static string driftKing = "YOUR_LEADERBOARD_ID_DRIFT_KING";

    static System.Action<bool> cd;

    public static string GetBoardID(LeaderBoard board)
    {
        switch (board)
        {
            case LeaderBoard.All:
                // All maps to an empty id, and unknown values map to null. ShowLeaderboard handles
                // All separately and never looks up its id.
                return string.Empty;
            case LeaderBoard.DriftKing:
                return driftKing;
            default:
                return null;
        }
    }

    public static void ShowLeaderboard(LeaderBoard board)
    {
        if (StGoogleMulti.isLogged)
        {
            if (board == LeaderBoard.All)
                Social.ShowLeaderboardUI();
            else
                ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(GetBoardID(board));
        }
        else
        {
            StGoogleMulti.Login();
        }
    }

    public static void SubmitTotalDrift(int score)
    {
        if (StGoogleMulti.isLogged)
        {
            Social.ReportScore(score, driftKing, (bool success) =>
            {
                MnDebug.ins.Log("Submit Drift: " + success);
            });
        }
    }

}
