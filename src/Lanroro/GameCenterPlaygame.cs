using LitJson;
using System.Collections.Generic;

namespace Lanroro {
    public partial class GameCenterPlayGame {
        public static string target;
        public static GameCenterConfig config;

        /// <summary>
        /// SetupGameCenter keeps the GameCenter object's name, where a login answers back.
        /// </summary>
        public static void Register() 
        {
            GameCenter._SetupGameCenter = SetupGameCenter;
            GameCenter._ShowLeaderboardUI = ShowLeaderboardUI;
            GameCenter._ShowAchievementsUI = ShowAchievementsUI;

            GameCenter._ReportScore = ReportScore;
            GameCenter._ReportAchievement = ReportAchievement;
                    
            // Login results come back through OnGameCenterLogined below.
            GameCenter._Login = delegate()
            {
                Login(delegate(bool success)
                {
                    OnGameCenterLogined(success);
                });
            };
            
        }

        #region GameCenterPlugin

        public static void SetupGameCenter(string targetName, GameCenterConfig c) 
        {
            target = targetName;
            config = c;
        }

        public static void ShowLeaderboardUI() 
        {
            PluginCallTracker.Send(new PluginCall("GameCenterPlayGame.LeaderboardsUI", new Dictionary<string, string>()));
        }

        public static void ShowAchievementsUI() 
        {
            PluginCallTracker.Send(new PluginCall("GameCenterPlayGame.AchievementsUI", new Dictionary<string, string>()));
            return;
        }

        /// <summary>
        /// Signs in, then reports the score to the platform. Registered itself, it looks the identifier
        /// up in config.leaderboards; GameCenterIOS, which sets no config here, hands in platform ids.
        /// </summary>
        public static void ReportScore(string identifier, int score, bool asc) 
        {
            Login(delegate(bool success)
            {
                UnityEngine.Social.ReportScore(score, config == null ? identifier : config.leaderboards[identifier], null);
            });
        }

        /// <summary>
        /// Signs in, then reports the progress to the platform, looking the identifier up in
        /// config.achievements as ReportScore does.
        /// </summary>
        public static void ReportAchievement(string identifier, float progress) 
        {
            Login(delegate(bool success)
            {
                UnityEngine.Social.ReportProgress(config == null ? identifier : config.achievements[identifier], progress, null);
            });
        }

        /// <summary>
        /// Only success sends a message, with args "True", so on failure GameCenter's logined keeps
        /// its previous value. Unlike GameCenterIOS, no platform authentication check is made.
        /// </summary>
        private static void OnGameCenterLogined(bool success) 
        {
            if (success)
            {
                Dictionary<string, object> data = new Dictionary<string, object>();
                data["id"] = target;
                data["method"] = "OnGameCenterLogined";

                data["args"] = new string[]{ success.ToString() };
                PluginCallTracker.Send(data);
            }
        }

        #endregion
    }
}
