/*
 * Static share entry points for registering, setting up with a target and a dictionary, sharing
 * text with a URL, rating the app and clearing the rating, with a static config dictionary field.
 */
using System.Collections.Generic;

namespace Lanroro
{
	public class SharePluginDefault
	{
		static Dictionary < string, object > config;
		
		public SharePluginDefault()
		{
		}

		public static void Register()
		{
		}

		public static void SetupShare(string target, Dictionary < string, object > c)
		{
		}

		public static void Share(string text, string url)
		{
		}
		
		public static void RateApp()
		{
		}

		public static void ClearRate()
		{
		}
	}
}
