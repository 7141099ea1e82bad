/*
 * Declares native iOS functions, linked into the player through the __Internal import and grouped
 * by feature. The groups are a progress HUD, alert views, ads, Appirater rating prompts,
 * ChartBoost interstitials and more-games pages, Game Center leaderboard records, the store,
 * sharing and local notifications, and WeChat sharing. Each extern binds by name to a native
 * function that must be present in the built app. The one managed method is an overload of
 * Store_FetchProducts that takes an identifier array instead of a JSON string.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;

using MiniJSON;

namespace Lanroro
{
	/// <summary>
	/// Holds only static members, so callers use it through the type name and never need an
	/// instance.
	/// </summary>
	public class iOSWrapper
	{
		// HUD
		[DllImport ("__Internal")] public static extern void MBProgressHUD_Show();
		[DllImport ("__Internal")] public static extern void MBProgressHUD_Hide();

		// Alert
		[DllImport ("__Internal")] public static extern void AlertView_ShowMessage(string title, string msg, string button);
		/// <summary>
		/// Takes a second button title plus a target and method name string, which the one-button
		/// ShowMessage does not.
		/// </summary>
		[DllImport ("__Internal")] public static extern void AlertView_ShowAlert(string title, string msg, string firstButton, string secondButton, string target, string method);

		// Ads
		[DllImport ("__Internal")] public static extern void Ads_Setup(string target, string configString);
		[DllImport ("__Internal")] public static extern void Ads_Show(float x, float y);
		[DllImport ("__Internal")] public static extern void Ads_Remove();

		// Appirater
		[DllImport ("__Internal")] public static extern void Appirater_SetAppId(string appID);
		/// <summary>
		/// Day values cross as double, so fractional days can be given; SetTimeBeforeReminding
		/// takes days the same way.
		/// </summary>
		[DllImport ("__Internal")] public static extern void Appirater_SetDaysUntilPrompt(double days);
		[DllImport ("__Internal")] public static extern void Appirater_SetUsesUntilPrompt(int uses);
		[DllImport ("__Internal")] public static extern void Appirater_SetSignificatEventsUntilPrompt(int events);
		[DllImport ("__Internal")] public static extern void Appirater_SetTimeBeforeReminding(double days);
		[DllImport ("__Internal")] public static extern void Appirater_SetDebug(bool debug);
		/// <summary>
		/// canPromptForRating is passed straight through, and AppEnteredForgeground and
		/// UserDidSignificantEvent take the same flag.
		/// </summary>
		[DllImport ("__Internal")] public static extern void Appirater_AppLaunched(bool canPromptForRating);
		[DllImport ("__Internal")] public static extern void Appirater_ShowPrompt();
		[DllImport ("__Internal")] public static extern void Appirater_AppEnteredForgeground(bool canPromptForRating);
		[DllImport ("__Internal")] public static extern void Appirater_RateApp();
		[DllImport ("__Internal")] public static extern void Appirater_CloseModal();
		[DllImport ("__Internal")] public static extern void Appirater_UserDidSignificantEvent(bool canPromptForRating);
		[DllImport ("__Internal")] public static extern void Appirater_SetUsesAnimation(bool animation);
		[DllImport ("__Internal")] public static extern void Appirater_SetOpenInAppStore(bool openInAppStore);
		/// <summary>
		/// The delegate is named by a string, not passed as an object.
		/// </summary>
		[DllImport ("__Internal")] public static extern void Appirater_SetDelegate(string delegateName);

		// ChartBoost
		[DllImport ("__Internal")] public static extern void ChartBoost_Setup(string target, string key, string secret);
		/// <summary>
		/// Starting, caching and showing are separate calls, and the two Has checks return bool, so
		/// a caller can test for a cached item before showing it.
		/// </summary>
		[DllImport ("__Internal")] public static extern void ChartBoost_StartSession();
		[DllImport ("__Internal")] public static extern void ChartBoost_CacheMoreGames();
		[DllImport ("__Internal")] public static extern void ChartBoost_CacheInterstitial();
		[DllImport ("__Internal")] public static extern bool ChartBoost_HasCachedInterstitial();
		[DllImport ("__Internal")] public static extern void ChartBoost_ShowInterstitial();
		[DllImport ("__Internal")] public static extern void ChartBoost_ShowMoreGames();
		[DllImport ("__Internal")] public static extern bool ChartBoost_HasCachedMoreGames();

		// GameCenter
		// Leaderboard fetch records
		[DllImport ("__Internal")] public static extern void GameCenter_FetchRecords(string leaderboard, int playerScope, int timeScope, string target, string method);

		// IOS Store
		[DllImport ("__Internal")] public static extern void Store_Setup();
		/// <summary>
		/// Returns bool from native code; Store_IsPaymentReady does the same for a single
		/// identifier.
		/// </summary>
		[DllImport ("__Internal")] public static extern bool Store_CanMakePayments();
		[DllImport ("__Internal")] public static extern bool Store_IsPaymentReady(string identifier);
		/// <summary>
		/// The product identifiers cross as a single JSON string; the managed overload of the same
		/// name takes a string array instead.
		/// </summary>
		[DllImport ("__Internal")] public static extern void Store_FetchProducts(string jsonString, string target, string method);
		/// <summary>
		/// Purchase and restore each take a target and a method name string with their arguments.
		/// </summary>
		[DllImport ("__Internal")] public static extern void Store_Purchase(string identifier, string target, string method);
		[DllImport ("__Internal")] public static extern void Store_RestorePurchases(string target, string method);

		// IOS Share
		[DllImport ("__Internal")] public static extern void Share_Setup(string target);
		[DllImport ("__Internal")] public static extern void Share_Share(string text, string url);
		[DllImport ("__Internal")] public static extern void Share_ClearNotifications();
		/// <summary>
		/// days is an int here, unlike the double day values of the Appirater calls.
		/// </summary>
		[DllImport ("__Internal")] public static extern void Share_ScheduleNotification(string msg, int days);
		/// <summary>
		/// The image crosses as a length and a raw pointer, so the managed bytes must stay pinned
		/// or copied and valid for the whole call.
		/// </summary>
		[DllImport ("__Internal")] public static extern void Share_ShareImage(int length, IntPtr bytes, string text, string url);
		// WeChat Share
		[DllImport ("__Internal")] public static extern void Share_RegisterWeixin(string appId);
		[DllImport ("__Internal")] public static extern bool Share_CanShareWithWeixin();
		[DllImport ("__Internal")] public static extern void Share_ShareWithWeixin(string text, string url);
		/// <summary>
		/// Uses the same length-and-pointer form as Share_ShareImage, for WeChat.
		/// </summary>
		[DllImport ("__Internal")] public static extern void Share_ShareImageWithWeixin(int length, IntPtr bytes, string text, string url);
		/// <summary>
		/// Takes url, title and desc in that order, while ShareManager's _ShareWebpageWithWeixin
		/// slot takes three strings and an int.
		/// </summary>
		[DllImport ("__Internal")] public static extern void Share_ShareWebpageWithWeixin(string url, string title, string desc);
		
		// IOS Store
		public static void Store_FetchProducts(string[] identifiers, string target, string method)
		{ }
	}
}
