// Stand-ins for the outside services the game calls: AppFlood (offer wall, leaderboard wall, spent points),
// CustomerData (share to friends), WeChatController (WeChat share), the share SDK (ShareManager and
// AppSharingContent), GPayUtil (payments: the currency prefix of this machine's culture; it sells nothing,
// so a purchase answers unpaid), Vungle (video ads), Flurry (analytics) and its logger, the Game Center
// plug-in's SocialPlugin, and the effect tool's renderer helpers (FxmTestMakerMain). None reaches a
// service: each records the call through Engine.Report.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class AppFlood
{
    static AppFlood instance;

    public static AppFlood CreateInstance()
    {
        if (instance == null) instance = new AppFlood();
        return instance;
    }

    public void ShowLeaderBoardWall()
    {
        Engine.Report("AppFlood.ShowLeaderBoardWall");
    }

    public void BuyHint()
    {
        Engine.Report("AppFlood.BuyHint");
    }

    public void SpendPoints(int count)
    {
        Engine.Report("AppFlood.SpendPoints " + count);
    }

    public static void OpenOfferWall(string wall, string user)
    {
        Engine.Report("AppFlood.OpenOfferWall " + wall);
    }
}

public class CustomerData
{
    public static readonly CustomerData instance = new CustomerData();

    public void ShareToFriend()
    {
        Engine.Report("CustomerData.ShareToFriend");
    }
}

public static class WeChatController
{
    public static void shareImage(string path)
    {
        Engine.Report("WeChatController.shareImage " + path);
    }
}

public class AppSharingContent
{
    public readonly List<string> photos = new List<string>();

    public void AddPhoto(string path)
    {
        photos.Add(path);
    }
}

public class ShareManager
{
    public static ShareManager CreateInstance()
    {
        return new ShareManager();
    }

    public void ShareContent(string identifier, AppSharingContent content)
    {
        Engine.Report("ShareManager.ShareContent " + identifier + " " + string.Join(",", content.photos));
    }
}

public static class GPayUtil
{
    /// <summary>Answers the currency prefix once the payment service is ready.</summary>
    public static event Action<string> OnReqCallBack;

    /// <summary>Nothing is sold here: purchases answer unpaid unless a test sets this.</summary>
    public static bool paid;

    public static void InitPayment()
    {
        Engine.Report("GPayUtil.InitPayment");
        if (OnReqCallBack != null) OnReqCallBack(CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol);
    }

    public static void Purchase(string product, Action<bool> done)
    {
        Engine.Report("GPayUtil.Purchase " + product + (paid ? " paid" : " unpaid"));
        done(paid);
    }
}

public static class VunglePlugin
{
    static readonly HashSet<string> cached = new HashSet<string>();

    public static bool isAdvertAvailable(string identifier)
    {
        return cached.Contains(identifier);
    }

    public static void cacheAdvert(string identifier)
    {
        cached.Add(identifier);
        Engine.Report("VunglePlugin.cacheAdvert " + identifier);
    }

    public static void playAdvert(string identifier, float x, float y)
    {
        cached.Remove(identifier);
        Engine.Report("VunglePlugin.playAdvert " + identifier);
    }
}

public class FlurryPluginWrapper : MonoBehaviour
{
    public static FlurryPluginWrapper Instance;

    void Awake()
    {
        Instance = this;
        Engine.Report("FlurryPluginWrapper added to " + gameObject.name);
    }

    public void SetLogEnabled(bool on) { }
    public void StartSession(string apiKey) { Engine.Report("Flurry.StartSession " + apiKey); }
    public void EndSession() { Engine.Report("Flurry.EndSession"); }
    public void LogEventWithParameters(string eventName, string[] parameters) { Engine.Report("Flurry.LogEvent " + eventName); }
}

public static class ISN_Logger
{
    public static void log(string message)
    {
        Debug.Log(message);
    }
}

public static class SocialPlugin
{
    public static bool isGameCenterPlayerAuthenticate()
    {
        return Social.localUser.authenticated;
    }
}

/// <summary>Stand-in for the effect tool's renderer helpers: there is no renderer here, so a prefab is
/// only noted as prepared.</summary>
public static class FxmTestMakerMain
{
    public static void _ReloadPrefabTexture(GameObject prefab) { Engine.Report("Fxm._ReloadPrefabTexture " + prefab.name); }
    public static void _ChangePrefabMultiFrame(GameObject prefab) { Engine.Report("Fxm._ChangePrefabMultiFrame " + prefab.name); }
    public static void _RefreshPrefabShader(GameObject prefab) { Engine.Report("Fxm._RefreshPrefabShader " + prefab.name); }
}
