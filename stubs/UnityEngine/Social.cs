// Stand-in for the Unity engine's Social API (sign-in, leaderboards, achievements). There is no platform
// here: Authenticate signs the local player in at once, and the scores and achievement progress reported
// are kept in memory and reported through Engine.Report.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class LocalUser
    {
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Engine.Report("Social.Authenticate");
            if (callback != null) callback(true);
        }
    }

    public static class Social
    {
        public static LocalUser localUser { get; private set; } = new LocalUser();

        /// <summary>The best score reported to each leaderboard.</summary>
        public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        /// <summary>The progress reported to each achievement.</summary>
        public static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        /// <summary>Signs the player out and forgets what was reported.</summary>
        public static void Reset()
        {
            localUser = new LocalUser();
            scores.Clear();
            achievements.Clear();
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!scores.TryGetValue(board, out best) || score > best) scores[board] = score;
            Engine.Report("Social.ReportScore " + board + " " + score);
            if (callback != null) callback(localUser.authenticated);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            Engine.Report("Social.ReportProgress " + achievementID + " " + progress);
            if (callback != null) callback(localUser.authenticated);
        }

        public static void ShowLeaderboardUI()
        {
            Engine.Report("Social.ShowLeaderboardUI");
        }

        public static void ShowAchievementsUI()
        {
            Engine.Report("Social.ShowAchievementsUI");
        }
    }
}
