/*
 * Derives from Config with a string-to-object dictionary and reaches native code only through
 * static delegate slots, all null until assigned. The slots cover text, link and image sharing,
 * rating the app, and registering and sharing with WeChat. Results come back through the static
 * onShareDone and onRateDone events. Unity's Reset, Setup and OnApplicationPause hooks sit beside
 * the share calls.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Lanroro
{
	public class ShareManager : Config < ShareManager, Dictionary < string, object > >
	{
		public static Action < string, Dictionary < string, object > > _SetupShare = null;
		public static Action < string, string > _Share = null;
		public static Action _RateApp = null;
		public static Func < bool > _CanShareWithWeixin = null;
		public static Action < string > _RegisterWeixin = null;
		public static Action < string, string > _ShareWithWeixin = null;
		/// <summary>
		/// Both image slots take the raw image bytes first, then the text and URL, matching
		/// SharePluginIOS.ShareImage and ShareImageWithWeixin.
		/// </summary>
		public static Action < byte[], string, string > _ShareImage = null;
		public static Action < byte[], string, string > _ShareImageWithWeixin = null;
		/// <summary>
		/// Three strings and an int, unlike the native Share_ShareWebpageWithWeixin, which takes
		/// three strings only.
		/// </summary>
		public static Action < string, string, string, int > _ShareWebpageWithWeixin = null;

		//event
		public static event Action onShareDone;
		
		public static event Action onRateDone;

		/// <summary>
		/// Both start null, so code reading them before they are set sees null rather than empty
		/// text.
		/// </summary>
		string weixinTitle = null;
		string weixinDesc = null;
		
		void Reset()
		{}

		protected override void Setup()
		{
		}

		#region Share API
		public void Share(string text, string url)
		{
		}

		public void ShareWithURL(string text)
		{
		}
			
		public void RateApp()
		{ }

		public void ShowDeveloperPage()
		{
		}
			
		void OnShareDone()
		{}

		void AppiraterWillPresentModalView()
		{}
		#endregion

		#region WeChat Share
		public void RegisterWeixin()
		{ }
		
		public void ShareWeixinWithUrl(String text)
		{ }

		public void ShareWithWeixin(String text, String url)
		{
		}
		
		public void ShareWebpageWithWeixin(String title, String desc)
		{
		}

		void OnWeixinChoose(String choose)
		{
		}
		#endregion

		#region WeChat Share Image
		#endregion

		/// <summary>
		/// Unity calls this when the app pauses, with true, and when it resumes, with false.
		/// </summary>
		void OnApplicationPause(bool pause) {
		}
	}
}
