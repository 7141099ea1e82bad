/*
 * The iOS GameCenter plugin. Setup sends the platform ids of all leaderboards and achievements to
 * the native side through PluginCallTracker. Reports and login go through GameCenterPlayGame. A
 * confirmed login is sent back as a message naming the GameCenter object and its
 * OnGameCenterLogined method, which sets GameCenter.logined and flushes queued reports. Because
 * this Register sets no GameCenterPlayGame config, the ids translated here pass through
 * GameCenterPlayGame unchanged.
 */
using LitJson;
using System.Collections.Generic;

namespace Lanroro {
    public class GameCenterIOS {
        public static string target;
        public static GameCenterConfig config;

        public static void Register() {
            GameCenter._SetupGameCenter  = SetupGameCenter;
            
            GameCenter._ShowLeaderboardUI      = ShowLeaderboardUI;
            GameCenter._ShowAchievementsUI     = ShowAchievementsUI;

            GameCenter._ReportScore            = ReportScore;
            GameCenter._ReportAchievement      = ReportAchievement;
            
            // Wraps GameCenterPlayGame's login so that the result comes to this class's handler
            // rather than to GameCenterPlayGame's.
            GameCenter._Login                  = delegate(){
            	GameCenterPlayGame.Login(delegate(bool success){
            		OnGameCenterLogined(success);
	            });
            };
            
        }
        
        #region GameCenterPlugin

        public static void SetupGameCenter(string targetName, GameCenterConfig c) {
            // target is the GameCenter object's name, which the login message later addresses.
            target = targetName;
            config = c;
            
            var args = new Dictionary<string, string>();

            // Both maps must be non-null. A leaderboard "best" becomes the key
            // "gameCenter.init.leaderboard.best", which maps to its platform id.
            foreach (var identifier in config.leaderboards.Keys)
            {
                args["gameCenter.init.leaderboard." + identifier] = config.leaderboards[identifier];
            }
            
            foreach (var identifier in config.achievements.Keys)
            {
                args["gameCenter.init.achievement." + identifier] = config.achievements[identifier];
            }
            
            PluginCallTracker.Send(new PluginCall("GameCenter.Init", args));
        }
        
        /// <summary>
        /// Not bound by Register. The scopes are sent as text, so 2 becomes "2".
        /// </summary>
        public static void FetchGameCenterRecords(string leaderboardId, int playerScope, int timeScope) {
            PluginCallTracker.Send(new PluginCall("GameCenter.Fetch", new Dictionary<string, string>(){
                {"id", leaderboardId},
                {"player", "" + playerScope},
                {"time", "" + timeScope}
            }));
        }
        
        public static void ShowLeaderboardUI() {
            PluginCallTracker.Send(new PluginCall("GameCenter.LeaderboardsUI", new Dictionary<string, string>()));
        }
        
        public static void ShowAchievementsUI() {
            PluginCallTracker.Send(new PluginCall("GameCenter.AchievementsUI", new Dictionary<string, string>()));
        }
        
        public static void ReportScore(string identifier, int score, bool asc) {
			// Logs in first. The report goes out whether or not success is true. An identifier
			// missing from config.leaderboards throws inside the callback.
			GameCenterPlayGame.Login(delegate(bool success){
            	GameCenterPlayGame.ReportScore(
					config.leaderboards[identifier], 
					score, 
					asc
                );
            });
        }

        public static void ReportAchievement(string identifier, float progress) {
            GameCenterPlayGame.Login(delegate(bool success){
            	GameCenterPlayGame.ReportAchievement(
					config.achievements[identifier], 
					progress
                );
            });
        }
        
        /// <summary>
        /// Answers only when login succeeded and the platform confirms the player is authenticated.
        /// A failed login sends nothing, so GameCenter.logined stays false.
        /// </summary>
        private static void OnGameCenterLogined(bool success) {
			if (success && SocialPlugin.isGameCenterPlayerAuthenticate() == success) {
            	Dictionary<string, object> data = new Dictionary<string, object>();
            	data["id"] = target;
            	data["method"] = "OnGameCenterLogined";
				
				// The argument is bool.ToString, so the text is "True".
				data["args"] = new string[]{ success.ToString() };
				PluginCallTracker.Send(data);
	        }
        }
        #endregion
    }
}
