/*
 * Covers the config layer: loading config components by level, binding plugins from a config,
 * fetching, caching and unzipping config files, encrypted secure files, localization fallback, and
 * the ad and analytics components. Named counts scene objects with a given name, which exposes
 * duplicates. Encrypted builds a file body the loader accepts, optionally gzipped before
 * encryption. Static engine settings such as the streaming path and the system language are
 * restored in finally blocks because they persist across tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Example;
using Lanroro;
using UnityEngine;
using Xunit;

// Configs by level, a config's settings, secure files, localization, ads and analytics.
public class LanroroTests
{
    static int Named(string name)
    {
        return Engine.SceneObjects().Count(o => o.name == name);
    }

    static byte[] Encrypted(string text, bool gzip = false)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
        if (gzip)
        {
            MemoryStream zipped = new MemoryStream();
            // Writing inside the using makes disposal flush the gzip trailer before ToArray reads
            // the bytes.
            using (GZipStream zip = new GZipStream(zipped, CompressionMode.Compress)) zip.Write(bytes, 0, bytes.Length);
            bytes = zipped.ToArray();
        }
        return DigitalSignature.encrypt(bytes);
    }

    [Fact]
    public void EachConfigLevelLoadsItsComponentsOnceInRisingOrder()
    {
        // Resetting preLevel to -1 makes the next start load every config level again.
        ConfigsBootstrapper.preLevel = -1;
        Play.Fresh();
        Assert.Equal(1, Named("FlurryManager"));
        Assert.Equal(1, Named("AutoChartBoost"));
        Assert.Equal(1, Named("AutoAds"));
        Assert.NotNull(GameObject.Find("AutoAds").GetComponent<AutoAds>());
        // Loading level 1 and then level 0 again adds no duplicates, leaving one object of each.
        ConfigsBootstrapper.LoadConfigs(1);
        ConfigsBootstrapper.LoadConfigs(0);
        Assert.Equal(1, Named("AutoAds"));
        Assert.Equal(1, Named("FlurryManager"));
        // Once configs are marked initialized, one frame moves preLevel to 2. The flag is cleared
        // again so other tests start uninitialized.
        Common.configsInitialized = true;
        Engine.Frame();
        Common.configsInitialized = false;
        Assert.Equal(2, ConfigsBootstrapper.preLevel);
    }

    [Fact]
    public void AConfigRegistersItsPluginAndSetsUpWithItsFileContent()
    {
        Scene scene = Scene.Load(Play.NewFolder());
        // The config binds GameCenter to the iOS reporter and ads to the default plugin. Its init
        // call lists each leaderboard's platform id.
        Assert.Equal((Action<string, int, bool>)GameCenterIOS.ReportScore, GameCenter._ReportScore);
        Assert.Equal((Action<float, float>)AdsPluginDefault.AdsShow, AdsManager._AdsShow);
        Assert.Contains(Engine.reports, r => r.StartsWith("PluginCall GameCenter.Init") && r.Contains("gameCenter.init.leaderboard.leaderboard_challenge=platform.leaderboard.challenge"));
        Assert.Equal("com.lanroro.blocks", Common.instance.content.identifier);
        Assert.Equal("bottom", AdsManager.instance.content["banner"].ToString());
    }

    [Fact]
    public void AFetchedConfigIsSavedAndReadBackByTheNextStart()
    {
        string folder = Play.NewFolder();
        string server = Path.Combine(folder, "server");
        Directory.CreateDirectory(server);
        File.WriteAllText(Path.Combine(server, "Ads.json"), "{\"banner\":\"top\"}");
        Scene.Load(folder);
        // Saves a Common config whose server is the local folder as a file URI, so the next start
        // fetches Ads.json from it.
        Common.SavePersistConfig("Common", "{\"server\":\"" + new Uri(server).AbsoluteUri + "\",\"identifier\":\"com.lanroro.blocks\"}");

        Scene.Load(folder).Settle();
        Assert.Equal("top", AdsManager.instance.content["banner"].ToString());

        // With the server folder gone, the saved copy is still used.
        Directory.Delete(server, true);
        Scene.Load(folder);
        Assert.Equal("top", AdsManager.instance.content["banner"].ToString());

        // An unencrypted Ads.cache written over the saved one is not used, and banner returns to
        // the built-in bottom.
        File.WriteAllText(Path.Combine(folder, "cache1", "Ads.cache"), "{\"banner\":\"plain\"}");
        Scene.Load(folder);
        Assert.Equal("bottom", AdsManager.instance.content["banner"].ToString());
    }

    [Fact]
    public void AGzippedConfigIsUnzipped()
    {
        string streaming = Engine.streamingAssetsPath;
        string folder = Play.NewFolder();
        Engine.streamingAssetsPath = Path.Combine(folder, "streaming");
        Directory.CreateDirectory(Path.Combine(Engine.streamingAssetsPath, "Config"));
        // The streaming copy is gzipped and then encrypted. Loading it yields identifier zipped,
        // which shows the loader decrypts and then unzips.
        File.WriteAllBytes(Path.Combine(Engine.streamingAssetsPath, "Config", "Common.cache"), Encrypted("{\"identifier\":\"zipped\",\"server\":\"\"}", true));
        try
        {
            Scene.Load(folder);
            Assert.Equal("zipped", Common.instance.content.identifier);
        }
        finally
        {
            Engine.streamingAssetsPath = streaming;
        }
    }

    [Fact]
    public void SecureFilesSaveEncryptedAndReadBack()
    {
        Scene.Load(Play.NewFolder());
        FastSecurityFile<UserData> file = new FastSecurityFile<UserData>("Secure");
        file.content.challengeHighScore = 7;
        file.Save();
        // The first stored byte is not '{', so the JSON is not stored as plain text.
        Assert.NotEqual((byte)'{', File.ReadAllBytes(Path.Combine(Engine.dataPath, "cache0", "Secure.cache"))[0]);
        Assert.Equal(7, new FastSecurityFile<UserData>("Secure").content.challengeHighScore);
        file.content.challengeHighScore = 0;
        // Reload discards the unsaved 0 and reads the stored 7 again.
        file.Reload();
        Assert.Equal(7, file.content.challengeHighScore);

        Common.SavePersistFile("Written", "{\"challengeStars\":2}");
        Assert.Equal(2, new FastSecurityFile<UserData>("Written").content.challengeStars);
        // Content that is not JSON gives default values instead of failing.
        Common.SavePersistFile("Garbage", "not json");
        Assert.Equal(0, new FastSecurityFile<UserData>("Garbage").content.challengeStars);
    }

    [Fact]
    public void LocalizationFollowsTheSystemLanguageWithEnglishWhenThereIsNoTable()
    {
        SystemLanguage system = Engine.systemLanguage;
        try
        {
            // French has a table: title is translated, an unknown key comes back unchanged, and
            // the Title object is renamed to the translated text.
            Engine.systemLanguage = SystemLanguage.French;
            Scene scene = Play.Fresh();
            Assert.Equal("Blocs", LocalizationManager.instance.Get("title"));
            Assert.Equal("missing", LocalizationManager.instance.Get("missing"));
            Assert.Equal("Blocs", scene.objects["Title"].name);

            LocalizationManager.instance.currentLanguage = SystemLanguage.English;
            Assert.Equal("Blocks", LocalizationManager.instance.Get("title"));

            // German has no table, so Get falls back to English.
            Engine.systemLanguage = SystemLanguage.German;
            Play.Fresh();
            Assert.Equal("Play", LocalizationManager.instance.Get("play"));
        }
        finally
        {
            Engine.systemLanguage = system;
        }
    }

    [Fact]
    public void AutoAdsCachesThenPlaysAfterAFullScreenAdCloses()
    {
        Play.Fresh();
        AutoAds ads = new GameObject("Videos").AddComponent<AutoAds>();
        ads.identifiers = new[] { "video1" };
        Engine.Frame();
        // A new AutoAds caches its video on the first frame, and a full-screen dismiss message
        // then makes it play.
        Assert.Equal(new[] { "VunglePlugin.cacheAdvert video1" }, Engine.reports.ToArray());
        PluginCallTracker.Send(new Dictionary<string, object> { { "id", "AdsManager" }, { "method", "OnAdsDismissFullScreen" } });
        Assert.Contains("VunglePlugin.playAdvert video1", Engine.reports);

        Engine.reports.Clear();
        AutoAds quiet = new GameObject("Quiet").AddComponent<AutoAds>();
        quiet.identifiers = new[] { "video2" };
        // With selfShow off, nothing is reported on the first frame.
        quiet.selfShow = false;
        Engine.Frame();
        Assert.Empty(Engine.reports);
    }

    [Fact]
    public void AutoChartBoostCachesAfterAClosedAdUnlessAdFree()
    {
        Play.Fresh();
        int cached = 0;
        // The cache hook is replaced by a counter so calls can be counted without the plugin.
        ChartBoostManager._ChartBoostCacheInterstitial = () => cached++;
        Common.isAdFree = false;
        Dictionary<string, object> closed = new Dictionary<string, object> { { "id", "ChartBoostManager" }, { "method", "OnChartBoostInterstitialClosed" } };
        PluginCallTracker.Send(closed);
        Assert.True(cached > 0);
        cached = 0;
        Common.isAdFree = true;
        // While ad-free, the same close message caches nothing.
        PluginCallTracker.Send(closed);
        Common.isAdFree = false;
        Assert.Equal(0, cached);
    }

    [Fact]
    public void FlurryManagerAddsTheAnalyticsWrapper()
    {
        ConfigsBootstrapper.preLevel = -1;
        Play.Fresh();
        GameObject flurry = GameObject.Find("FlurryManager");
        // Starting adds the wrapper component, and the API key comes from the config.
        Assert.NotNull(flurry.GetComponent<FlurryPluginWrapper>());
        Assert.Equal("flurry-key", FlurryManager.apiKey);
    }
}
