/*
 * Thin static wrappers over Unity's Social API for sign-in, achievements, leaderboards and their
 * built-in screens; only the sign-in result is logged, the other callbacks ignore it.
 */
using UnityEngine;

namespace GateDefence.GPS
{
    // Google Play Services через Social
    public static class GPSInstance
    {
        public static void SignIn()
        {
            Social.localUser.Authenticate(success => Debug.Log("GPS SignIn: " + success));
        }

        public static void UnlockAchievement(string id)
        {
            // Progress 100.0 reports the achievement as fully complete.
            Social.ReportProgress(id, 100.0, success => { });
        }

        public static void AddScoreToLeaderboard(string id, long score)
        {
            Social.ReportScore(score, id, success => { });
        }

        public static void ShowAchievementsUI()
        {
            Social.ShowAchievementsUI();
        }

        public static void ShowLeaderboardsUI()
        {
            Social.ShowLeaderboardUI();
        }
    }
}
