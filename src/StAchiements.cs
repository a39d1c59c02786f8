/*
 * Drives Play Games achievements. It opens the achievements screen, or signs in if not yet signed
 * in, and unlocks one drift achievement for a submitted score.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using System;

public static class StAchiements
{
    static System.Action<bool> ca;

    static string Drift = "YOUR_ACHIEVEMENT_ID_DRIFT";

    static string GoodDrift = "YOUR_ACHIEVEMENT_ID_GOOD_DRIFT";

    static string PerfectDrift = "YOUR_ACHIEVEMENT_ID_PERFECT_DRIFT";

    static string MonsterDrift = "YOUR_ACHIEVEMENT_ID_MONSTER_DRIFT";

    static string DriftKing = "YOUR_ACHIEVEMENT_ID_DRIFT_KING";

    public static void ShowAchiements()
    {
        // When not signed in, the first tap starts sign-in instead of showing the screen.
        if(StGoogleMulti.isLogged)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            StGoogleMulti.Login();
        }


    }

    public static void SubmitScore(float score)
    {
        if (StGoogleMulti.isLogged)
        {
            // Only the highest tier crossed is unlocked, and thresholds are strict. For example,
            // 20000 unlocks PerfectDrift alone, exactly 5000 unlocks Drift, and 1000 or less
            // unlocks nothing.
            if (score > 100000)
            {
                UnlockAch(DriftKing);
            }
            else if (score > 50000)
            {
                UnlockAch(MonsterDrift);
            }
            else if (score > 15000)
            {
                UnlockAch(PerfectDrift);
            }
            else if (score > 5000)
            {
                UnlockAch(GoodDrift);
            }
            else if (score > 1000)
            {
                UnlockAch(Drift);
            }
        }
    }

    static void UnlockAch(string ach)
    {
        // Progress 100 completes the achievement. The result callback is empty.
        Social.ReportProgress(ach, 100.0d, (bool success) => 
        { 
        });
    }

}
