/*
 * Binds GameCenter's fetch, UI and report hooks to handlers that return at once. Setup and login
 * are left unset, so GameCenter.Setup skips its setup call and FlushReports goes straight to
 * sending.
 */
namespace Lanroro {
    public class GameCenterDefault {
        public static string target;
        public static GameCenterConfig config;

        public static void Register() {
            GameCenter._FetchGameCenterRecords = FetchGameCenterRecords;
            
            GameCenter._ShowLeaderboardUI      = ShowLeaderboardUI;
            GameCenter._ShowAchievementsUI     = ShowAchievementsUI;

            // Reports vanish here without a success or failure callback, so nothing is queued in
            // poolFile.
            GameCenter._ReportScore            = ReportScore;
            GameCenter._ReportAchievement      = ReportAchievement;
        }
        
        #region GameCenterPlugin
        
        /// <summary>
        /// Not bound by Register, so target and config are never set.
        /// </summary>
        public static void SetupGameCenter(string targetName, GameCenterConfig c) {
        }
        
        public static void FetchGameCenterRecords(string leaderboardId, int playerScope, int timeScope) {
            return;
        }
        
        public static void ShowLeaderboardUI() {
            return;
        }
        
        public static void ShowAchievementsUI() {
            return;
        }
        
        public static void ReportScore(string identifier, int score, bool asc) {
            return;
        }
        
        public static void ReportAchievement(string identifier, float progress) {
            return;
        }

        #endregion
    }
}
