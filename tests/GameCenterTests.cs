/*
 * Tests the GameCenter component's report flow: logging in on demand, mapping ids to platform ids
 * through its config, dropping reports while offline, pooling failed reports in a secure file and
 * sending the pools on a later flush. Start gives each test a clean baseline. It resets Social,
 * the login flag and the cached play-games config, subscribes a single login listener, loads the
 * scene on a folder (a shared one stands for a restart) and sets the network to reachable. Failed
 * delivers plugin failure callbacks to the GameCenter object by SendMessage.
 */
using System;
using System.Collections.Generic;
using Example;
using Lanroro;
using UnityEngine;
using Xunit;

// Game center reports, pools, records and plugins, on the example scene's GameCenter (GameCenterIOS).
public class GameCenterTests
{
    static bool loginAnswered;

    static Scene Start(string folder = null)
    {
        Social.Reset();
        GameCenter.logined = false;
        GameCenterPlayGame.config = null;
        // Removing before adding keeps exactly one Answered handler on the static event however
        // often Start runs, even twice in one test.
        GameCenter.onGameCenterLogined -= Answered;
        GameCenter.onGameCenterLogined += Answered;
        loginAnswered = false;
        Scene scene = Scene.Load(folder ?? Play.NewFolder());
        // Set after the load so every test begins online; offline tests switch it off themselves
        // and back on afterwards.
        Engine.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Engine.reports.Clear();
        return scene;
    }

    static void Answered(bool success)
    {
        // Holds the last login result. Start clears it, so true proves a login succeeded within
        // this test.
        loginAnswered = success;
    }

    static void Failed(string method, Dictionary<string, object> args)
    {
        GameObject.Find("GameCenter").SendMessage(method, args);
    }

    [Fact]
    public void AnOnlineReportLogsInAndReachesThePlatformWithItsPlatformId()
    {
        Start();
        // Reporting while logged out logs in first. Then level_1 reaches Social under its mapped
        // id platform.achievement.level_1, and leaderboard_challenge maps to
        // platform.leaderboard.challenge.
        GameCenter.instance.ReportAchievement("level_1", 1f);
        Assert.True(loginAnswered);
        Assert.True(GameCenter.logined);
        Assert.Equal(1.0, Social.achievements["platform.achievement.level_1"]);
        GameCenter.instance.ReportDescScore("leaderboard_challenge", 42);
        Assert.Equal(42, Social.scores["platform.leaderboard.challenge"]);
    }

    [Fact]
    public void AnOfflineReportIsDropped()
    {
        Start();
        // While offline, both reports are dropped without a login, so nothing reaches Social and
        // logined stays false.
        Engine.internetReachability = NetworkReachability.NotReachable;
        GameCenter.instance.ReportAscScore("leaderboard_challenge", 5);
        GameCenter.instance.ReportAchievement("level_1", 1f);
        Engine.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.Empty(Social.scores);
        Assert.Empty(Social.achievements);
        Assert.False(GameCenter.logined);
    }

    [Fact]
    public void AFailedReportIsPooledAcrossARestartAndSentOnTheNextFlush()
    {
        string folder = Play.NewFolder();
        Start(folder);
        // Marks two reports in flight; each failure callback lowers the count, which ends at 0.
        GameCenter.reporting = 2;
        // The callback arguments are strings, and score 9 with asc true and progress 0.5 are
        // parsed back into pooled records.
        Failed("OnScoreReportFailed", new Dictionary<string, object> { { "leaderboardId", "leaderboard_challenge" }, { "score", "9" }, { "asc", "true" } });
        Failed("OnAchievementReportFailed", new Dictionary<string, object> { { "achievementId", "level_2" }, { "progress", "0.5" } });
        Assert.Equal(0, GameCenter.reporting);

        // Starting again on the same folder reads the pool back: one score and the level_2
        // achievement survived.
        Start(folder);
        Assert.Single(GameCenter.poolFile.content.scores);
        Assert.Equal("level_2", GameCenter.poolFile.content.achievements[0].id);
        GameCenter.instance.FlushReports(false);
        Assert.Equal(9, Social.scores["platform.leaderboard.challenge"]);
        Assert.Equal(0.5, Social.achievements["platform.achievement.level_2"], 3);
        // A new file object reads what is on disk, showing the flush emptied the stored pool and
        // not only the in-memory copy.
        Assert.Empty(new FastSecurityFile<GameCenterPool>("GameCenterPool").content.scores);
    }

    [Fact]
    public void ALoginWithNoListenerStillSendsThePool()
    {
        Start();
        // With no listener left, the login still sends the queued score 7.
        GameCenter.onGameCenterLogined -= Answered;
        GameCenter.poolFile.content.scores.Enqueue(new ScoreRecord { id = "leaderboard_challenge", score = 7, asc = true });
        GameCenter.instance.ReportAchievement("level_1", 1f);
        Assert.True(GameCenter.logined);
        Assert.Equal(7, Social.scores["platform.leaderboard.challenge"]);
    }

    [Fact]
    public void ALoginOfflineMovesTheDelayedPoolIntoThePoolForTheNextFlush()
    {
        Start();
        // The delay pool is filled, then flushed while offline. That flush still logs in but sends
        // nothing; it moves the records into the saved main pool, and the next online flush sends
        // score 3 and level_1.
        GameCenter.delayPoolFile.content.scores.Enqueue(new ScoreRecord { id = "leaderboard_challenge", score = 3, asc = true });
        GameCenter.delayPoolFile.content.achievements.Enqueue(new AchievementRecord { id = "level_1", progress = 1f });
        Engine.internetReachability = NetworkReachability.NotReachable;
        GameCenter.instance.FlushReports(false);
        Engine.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.True(GameCenter.logined);
        Assert.Empty(GameCenter.delayPoolFile.content.scores);
        Assert.Empty(GameCenter.delayPoolFile.content.achievements);
        Assert.Empty(Social.scores);
        Assert.Equal("level_1", new FastSecurityFile<GameCenterPool>("GameCenterPool").content.achievements[0].id);
        GameCenter.instance.FlushReports(false);
        Assert.Equal(3, Social.scores["platform.leaderboard.challenge"]);
        Assert.Equal(1.0, Social.achievements["platform.achievement.level_1"]);
    }

    [Fact]
    public void AFetchedRecordIsKeptByItsBoardAndAnyOtherShapeIsDropped()
    {
        Start();
        GameCenterRecord fetched = null;
        Action<GameCenterRecord> keep = r => fetched = r;
        GameCenter.onGameCenterRecordFetched += keep;
        GameObject center = GameObject.Find("GameCenter");
        // A record arrives as six comma-separated fields. The fourth field is the board name, the
        // second is totalplayers and the third is the score. The five-field message is dropped.
        center.SendMessage("OnGameCenterRecordFetched", "3,120,4500,best,0,1");
        center.SendMessage("OnGameCenterRecordFetched", "1,2,3,other,0");
        GameCenter.onGameCenterRecordFetched -= keep;
        Assert.Equal(4500, GameCenter.records["best"].score);
        Assert.Equal(120, fetched.totalplayers);
        Assert.False(GameCenter.records.ContainsKey("other"));
    }

    [Fact]
    public void EachPluginBindsItsReporters()
    {
        Start();
        // Loading the scene initializes the configured plugin, passing each id's platform mapping
        // as an argument of the GameCenter.Init call.
        Assert.Contains(PluginCallTracker.calls, c => c.name == "GameCenter.Init" && c.args["gameCenter.init.achievement.level_1"] == "platform.achievement.level_1");

        // After registering the default plugin and clearing the login hook, a report leaves Social
        // empty.
        GameCenterDefault.Register();
        GameCenter._Login = null;
        GameCenter.instance.ReportAchievement("level_1", 1f);
        Assert.Empty(Social.achievements);

        GameObject other = new GameObject("PlayGames");
        // The object is made inactive so configName and plugin are set before the component wakes.
        // Activating it binds the PlayGames plugin, whose report logs in and reaches Social.
        other.SetActive(false);
        GameCenter playGames = other.AddComponent<GameCenter>();
        playGames.configName = "GameCenter";
        playGames.plugin = "GameCenterPlayGame";
        other.SetActive(true);
        playGames.ReportAchievement("level_2", 1f);
        Assert.True(loginAnswered);
        Assert.Equal(1.0, Social.achievements["platform.achievement.level_2"]);
        // Cleared so the cached config does not carry into other tests.
        GameCenterPlayGame.config = null;
    }
}
