/*
 * Game-service plumbing for leaderboards and achievements. GameCenter is a config singleton whose
 * static hooks are bound by a plugin's Register. Scores and achievements go out through those
 * hooks, but only while the network is reachable. A report that fails is queued in poolFile, a
 * FastSecurityFile written to disk after every change, and FlushReports resends the queue before
 * the next report. Login success clears a PlayerPrefs entry and either flushes the queue or,
 * offline, moves the delay queue into it. Fetched records arrive as text, are parsed into
 * GameCenterRecord and are kept by leaderboard.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Lanroro {

    #region Game Center Cache

    /// <summary>
    /// Loaded from the GameCenterCache file. Setup takes its records when there are any.
    /// </summary>
    [Serializable]
    public class GameCenterCache {
		public Dictionary<string, GameCenterRecord>	 records;

        public string      playerName;
        public bool        logined   ;
    }

    /// <summary>
    /// Filled from the six tokens of a fetched record string, in field order.
    /// </summary>
    [Serializable]
    public class GameCenterRecord {
        public int    rank;
        public int    totalplayers;
        public int    score;

        public string leaderboard;
        
        public int    timescope;
        public int    playerscope;
    }
    #endregion
    

    #region Game Center Pool
    
    /// <summary>
    /// One queued score report.
    /// </summary>
    [Serializable]
    public class ScoreRecord {
        // id //
        public string id;
        // score //
        public int    score;
        /// <summary>
        /// Passed through to the plugin's ReportScore unchanged. ReportDescScore stores true and
        /// ReportAscScore stores false.
        /// </summary>
        public bool   asc;
    }
    
    /// <summary>
    /// One queued achievement report.
    /// </summary>
    [Serializable]
    public class AchievementRecord {
        // id //
        public string id;
        // progress //
        public float  progress;
    }
    
    /// <summary>
    /// The queues that poolFile and delayPoolFile save.
    /// </summary>
    [Serializable]
    public class GameCenterPool {
        public PoolQueue< ScoreRecord >       scores       = new PoolQueue< ScoreRecord >();
        public PoolQueue< AchievementRecord > achievements = new PoolQueue< AchievementRecord >();
    }

    /// <summary>
    /// A first-in, first-out queue that LitJson saves and reads back as a JSON array.
    /// </summary>
    public class PoolQueue<T> : List<T> {
        /// <summary>
        /// Appends at the end, so the oldest item stays at index 0.
        /// </summary>
        public void Enqueue(T item) {
            Add(item);
        }

        /// <summary>
        /// Reads the head without removing it. On an empty queue the List indexer throws.
        /// </summary>
        public T Peek() {
            return this[0];
        }

        /// <summary>
        /// Removing index 0 shifts the remaining items down, so the cost grows with the queue
        /// length.
        /// </summary>
        public T Dequeue() {
            T item = this[0];
            RemoveAt(0);
            return item;
        }
    }
    #endregion
    
    
    #region Game Center
    /// <summary>
    /// Maps the game's identifiers to platform identifiers. The iOS and PlayGame plugins look
    /// report ids up in these maps.
    /// </summary>
    public class GameCenterConfig {
        public Dictionary<string, string> leaderboards;
        public Dictionary<string, string> achievements;
        
        public string plugin;
    }

	public partial class GameCenter : Config< GameCenter, GameCenterConfig > {
        /// <summary>
        /// These stay null until a plugin's Register sets them. Each one called in this class is
        /// null-checked first.
        /// </summary>
        public static Action< string, GameCenterConfig > _SetupGameCenter     = null;

        public static Action< string, int, int >      _FetchGameCenterRecords = null;
        
        public static Func<string>                    _GetPlayerName          = null;

        public static Action                          _ShowLeaderboardUI      = null;
		
        public static Action                          _ShowAchievementsUI     = null;

        public static Action< string, int, bool >     _ReportScore            = null;
        
        public static Action< string, float >         _ReportAchievement      = null;
        
        public static Action                          _Login                  = null;
        
        /// <summary>
        /// Keyed by leaderboard id. Setup seeds it from cacheFile and the fetch callback adds to
        /// it.
        /// </summary>
        public static Dictionary<string, GameCenterRecord>      records;

        /// <summary>
        /// Holds reports that failed to send. FlushReports drains it, and each change is saved at
        /// once.
        /// </summary>
        public static FastSecurityFile<GameCenterPool>          poolFile;
        /// <summary>
        /// A staging queue that MergePool and an offline login move back into poolFile.
        /// </summary>
        public static FastSecurityFile<GameCenterPool>          delayPoolFile;

        public static FastSecurityFile<GameCenterCache>         cacheFile;
        
        public static int reporting;
        
        /// <summary>
        /// Set by OnGameCenterLogined. While it is false and a login hook exists, Login and
        /// FlushReports start a login.
        /// </summary>
        public static bool logined        ;
        private static bool fetchingRecord;
        
        #region GameCenterListener
        public static event Action<GameCenterRecord>            onGameCenterRecordFetched;

        public static event Action<bool>                        onGameCenterLogined;
        #endregion
        
        //----------------------------------------------------------
        private Dictionary< string, string > leaderboardMaps;
        private Dictionary< string, string > achievementMaps;
        /// <summary>
        /// Leaves both maps unchanged when content or its leaderboards is null. achievements is
        /// copied even when it is null.
        /// </summary>
        private void LoadLeaderboardMap()
        {
			if (null == content || null == content.leaderboards)
			{
				return ;
			}
			
            leaderboardMaps = content.leaderboards;
            achievementMaps = content.achievements;
        }
        
        //----------------------------------------------------------
        #region Interface

        void Reset() {
            threadSafe  = false;
            plugin      = "GameCenterDefault";
            
            // This overrides the line above, so a freshly reset component names GameCenterIOS.
            plugin              = "GameCenterIOS";
        }
        
        /// <summary>
        /// Config calls Setup after each successful read (streaming, persisted or remote), so the
        /// three files are re-read from disk each time. Queue changes are saved as they happen, so
        /// nothing is lost by the re-read.
        /// </summary>
        protected override void Setup() {
            poolFile      = new FastSecurityFile<GameCenterPool>("GameCenterPool");
            delayPoolFile = new FastSecurityFile<GameCenterPool>("GameCenterDelayPool");
            cacheFile     = new FastSecurityFile<GameCenterCache>("GameCenterCache");
            // A cache file that holds no records gives an empty dictionary rather than null.
            records       = cacheFile.content.records ?? new Dictionary<string, GameCenterRecord>();

            if (_SetupGameCenter != null) {
                _SetupGameCenter(gameObject.name, content);
            }
        }
        
		/// <summary>
		/// Starts the plugin's login only while not yet logged in.
		/// </summary>
		public void Login(string t) {
			if (_Login != null && !logined)
			{
				if (!logined)
	            {
	                _Login();
	            }
			}
        }

		public void ShowLeaderboardUI() {
            if (_ShowLeaderboardUI != null)
            {
                _ShowLeaderboardUI();
            }
        }
        
        public void ShowAchievementsUI() {
            if (_ShowAchievementsUI != null)
            {
                _ShowAchievementsUI();
            }
        }

        public void ReportAscScore(string leaderboardId, int score) {
            ReportAscScore(leaderboardId, score, false);
        }

        public void ReportDescScore(string leaderboardId, int score) {
            ReportDescScore(leaderboardId, score, false);
        }

        public void ReportAchievement(string achievementId, float progress) {
            ReportAchievement(achievementId, progress, false);
        }


        /// <summary>
        /// Sends asc as false. ReportDescScore below sends true.
        /// </summary>
        public void ReportAscScore(string leaderboardId, int score, bool needMerge) {
            ReportScore(leaderboardId, score, false);
        }

        public void ReportDescScore(string leaderboardId, int score, bool needMerge) {
            ReportScore(leaderboardId, score, true);
        }

        /// <summary>
        /// When no reporter is bound or the network is unreachable, the report is dropped rather
        /// than queued.
        /// </summary>
        public void ReportAchievement(string achievementId, float progress, bool needMerge) {
            if (_ReportAchievement != null)
            {
            	if (Application.internetReachability != NetworkReachability.NotReachable)
            	{
            	    // Flush previous possible failed records //
            	
            	    FlushReports(false);
            	    
            	    // Sent after the flush, so older queued reports reach the plugin first.
            	    _ReportAchievement(achievementId, progress);
            	}
            }
        }

        public void ReportScore(string leaderboardId, int score, bool asc) {
            ReportScore(leaderboardId, score, asc, false);
        }

        /// <summary>
        /// Sent like ReportAchievement: only when a reporter is bound and a network is reachable, after
        /// the queued failures; otherwise the report is dropped.
        /// </summary>
        public void ReportScore(string leaderboardId, int score, bool asc, bool needMerge) {
            if (_ReportScore != null)
            {
            	if (Application.internetReachability != NetworkReachability.NotReachable)
            	{
            	    FlushReports(false);

            	    _ReportScore(leaderboardId, score, asc);
            	}
            }
        }

        /// <summary>
        /// When a login hook exists and the player is not logged in, this only starts the login and
        /// sends nothing. OnGameCenterLogined flushes later if the network is up. With
        /// GameCenterDefault, which binds no login, the sending branch runs even though logined
        /// stays false.
        /// </summary>
        public void FlushReports(bool needMerge) {
            if (_Login != null && !logined)
            {
                _Login();
            } else {
            	if (_ReportScore != null)
            	{
					// Drains from the head and saves after each removal, so the file never holds a
					// report that has already been handed to the plugin.
					while (poolFile.content.scores.Count > 0) {
						var scoreRecord = poolFile.content.scores.Dequeue();
						
						_ReportScore(scoreRecord.id, scoreRecord.score, scoreRecord.asc);
						
						poolFile.Save();
					}
				}
				
				if (_ReportAchievement != null)
            	{
					// Achievements drain after all scores.
					while (poolFile.content.achievements.Count > 0) {
						var achievementRecord = poolFile.content.achievements.Dequeue();
						
						_ReportAchievement(achievementRecord.id, achievementRecord.progress);
						
						poolFile.Save();
					}
				}
            }
        }
        #endregion
        
        #region GameCenterCallbacks
        
        private void OnGameCenterLogined(bool success) {
            // logined is set and the pools flushed whether or not anything listens.
            logined = success;

            if (onGameCenterLogined != null) {
                onGameCenterLogined(success);
            }
           
            if (success) {
					// Clears a PlayerPrefs entry under this key on each successful login.
					PlayerPrefs.SetString("com.lanroro.gamecenter.cache", "");
					PlayerPrefs.Save();
				
					// Online, the pool queues are flushed. Offline, the delay queue moves into the
					// pool instead, achievements before scores, for the next flush to send.
					if (Application.internetReachability != NetworkReachability.NotReachable)
	            	{
                        // Flushing scores //
						FlushReports(false);
					}
					else
					{
					   	// Oops, No internet reachbility, cache report to local //
						while (delayPoolFile.content.achievements.Count > 0) {
                                // Moves one item at a time. poolFile is saved before
                                // delayPoolFile, so an interruption between the two saves leaves
                                // the item in both files rather than in neither.
                                var achievement = delayPoolFile.content.achievements.Dequeue();
                                
                                poolFile.content.achievements.Enqueue(achievement);
                                poolFile.Save();
                                
                                delayPoolFile.Save();
                        }
					
						while (delayPoolFile.content.scores.Count > 0) {
                                var score = delayPoolFile.content.scores.Dequeue();
                                
                                poolFile.content.scores.Enqueue(score);
                                poolFile.Save();
                                
                                delayPoolFile.Save();
                        }
					}
            }
        }


        /// <summary>
        /// Expects six fields split on comma, space or pipe. For example, "3,120,4500,board1,0,1"
        /// gives rank 3, 120 players, score 4500, leaderboard board1, timescope 0 and playerscope
        /// 1.
        /// </summary>
        private void OnGameCenterRecordFetched(string recordString) {
            if (records.ContainsKey(recordString))
            {
                records.Remove(recordString);
            }

            char[] seps = ", |".ToCharArray();
            // Split keeps empty entries, so "3, 120,..." yields an empty token between the comma
            // and the space. The count then exceeds six and the record is ignored.
            string[] tokens = recordString.Split(seps);

            if (tokens.Length != 6)
            {
                return;
            }

            GameCenterRecord record = new GameCenterRecord();

            // int.Parse throws on a non-numeric token, and the record is then not stored.
            record.rank         = int.Parse(tokens[0]);
            record.totalplayers = int.Parse(tokens[1]);
            record.score        = int.Parse(tokens[2]);
            record.leaderboard  = tokens[3];
            record.timescope    = int.Parse(tokens[4]);
            record.playerscope  = int.Parse(tokens[5]);

            // Replaces any earlier record for the same leaderboard.
            records[record.leaderboard] = record;
			
			if (onGameCenterRecordFetched != null)
			{
				onGameCenterRecordFetched(record);
			}
        }

        private void OnGameCenterRecordFetchedError(string error) {
        }

        private void OnScoreReported(Dictionary<string, object> dict) {
            reporting--;
        }

        /// <summary>
        /// The dictionary values must be strings. score is parsed as an int, and asc with
        /// bool.Parse, which accepts "True" or "false" in any case. The rebuilt record waits in
        /// poolFile for the next FlushReports.
        /// </summary>
        private void OnScoreReportFailed(Dictionary<string, object> dict) {
            poolFile.content.scores.Enqueue(new ScoreRecord(){
                id        = dict["leaderboardId"] as string,
                score     = int.Parse(dict["score"] as string),
                asc       = bool.Parse(dict["asc"] as string)
            });

            poolFile.Save();

            reporting--;
        }

        private void OnAchievementReported(Dictionary<string, object> dict) {
            reporting--;
        }

        /// <summary>
        /// progress is read with float.Parse, so it must be numeric text.
        /// </summary>
        private void OnAchievementReportFailed(Dictionary<string, object> dict) {
            poolFile.content.achievements.Enqueue(new AchievementRecord(){
                id       = dict["achievementId"] as string,
                progress = float.Parse(dict["progress"] as string)
            });

            poolFile.Save();

            reporting--;
        }

        /// <summary>
        /// Sends every pooled score and then moves the pool into the delay queue. Next it sends
        /// each delay entry unless the same id with the same score was just sent, and finally moves
        /// the whole delay queue back into the pool. For example, take a pool with A=100 (asc) and
        /// a delay queue with a separate A=100 (asc) and B=50. A is sent once from the pool. The
        /// delay copy of A is skipped, and B is sent.
        /// </summary>
        private void MergePool()
        {
            Dictionary< string, int > scoreMap       = new Dictionary<string, int>();
            Dictionary< string, int > achievementMap = new Dictionary<string, int>();

            int ioCount = 0;
            foreach(var record in poolFile.content.scores)
            {
                if (record.asc)
                {
                    // Remove before Add replaces the entry, since Add throws on a key that is
                    // already present.
                    scoreMap.Remove(record.id);
                    scoreMap.Add(record.id, record.score);

                    if (_ReportScore != null)
                    {
                        _ReportScore(record.id, record.score, true);    
                        ioCount++;
                    }
                }
                else
                {
                    // A non-asc score clears the id's mark instead of setting one. A same-id delay
                    // entry is then sent again unless a later asc record marks it.
                    scoreMap.Remove(record.id);

                    if (_ReportScore != null)
                    {
                        _ReportScore(record.id, record.score, false);     
                        ioCount++;
                    }
                }
            }

            while (poolFile.content.scores.Count > 0) {
                var score = poolFile.content.scores.Peek();

                // ScoreRecord does not override Equals, so Contains matches the same object only.
                // An equal copy read from disk counts as new.
                if (!delayPoolFile.content.scores.Contains(score)) {
                    delayPoolFile.content.scores.Enqueue(score);
                }
                
                poolFile.content.scores.Dequeue();

                poolFile.Save();
            }

            foreach(ScoreRecord record in delayPoolFile.content.scores)
            {
                if (record.asc)
                {
                    if (scoreMap.ContainsKey(record.id) &&
                        (scoreMap[record.id] == record.score))
                    {
                        continue;
                    }

                    scoreMap.Remove(record.id);
                    scoreMap.Add(record.id, record.score);

                    if (_ReportScore != null)
                    {
                        _ReportScore(record.id, record.score, true);    
                        ioCount++;
                    }
                }
                else
                {
                    if (scoreMap.ContainsKey(record.id) &&
                        (scoreMap[record.id] == record.score))
                    {
                        continue;
                    }
                    
                    scoreMap.Remove(record.id);

                    if (_ReportScore != null)
                    {
                        _ReportScore(record.id, record.score, false);     
                        ioCount++;
                    }
                }
            }

            // Afterwards the pool holds the old delay items, followed by the pool items that were
            // moved in.
            while (delayPoolFile.content.scores.Count > 0) {
                var score = delayPoolFile.content.scores.Dequeue();
                poolFile.content.scores.Enqueue(score);
                
                delayPoolFile.Save();

                poolFile.Save();
            }
            


            foreach(AchievementRecord record in poolFile.content.achievements)
            {
                achievementMap.Remove(record.id);
                // Progress is compared in whole hundredths, truncated: 0.451 and 0.459 both become
                // 45, so they count as equal.
                achievementMap.Add(record.id, (int)(record.progress * 100));

                if (_ReportAchievement != null)
                {
                    _ReportAchievement(record.id, record.progress);
                    ioCount++;
                }
            }

            while (poolFile.content.achievements.Count > 0) {
                var achievement = poolFile.content.achievements.Peek();

                // Same reference-only match as for scores.
                if (!delayPoolFile.content.achievements.Contains(achievement)) {
                    delayPoolFile.content.achievements.Enqueue(achievement);
                }
                
                poolFile.content.achievements.Dequeue();

                poolFile.Save();
            }

            foreach(AchievementRecord record in delayPoolFile.content.achievements)
            {
                int progress = (int)(record.progress * 100);
                
                if (achievementMap.ContainsKey(record.id) && 
                    (achievementMap[record.id] == progress))
                {
                    continue;
                }
                else
                {
                    achievementMap.Remove(record.id);
                    achievementMap.Add(record.id, progress);
                }

                if (_ReportAchievement != null)
                {
                    _ReportAchievement(record.id, record.progress);
                    ioCount++;
                }
            }

            while (delayPoolFile.content.achievements.Count > 0) {
                var achievement = delayPoolFile.content.achievements.Dequeue();

                poolFile.content.achievements.Enqueue(achievement);
                
                delayPoolFile.Save();

                poolFile.Save();
            }
        }
        #endregion
    }
    #endregion
}
