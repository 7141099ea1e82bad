/*
 * Static iOS share entry points for registering, setup and image sharing, both plain and to
 * WeChat, whose image signatures fit ShareManager's image slots.
 */
using System.Collections.Generic;

namespace Lanroro
{
	public class SharePluginIOS
	{
		public SharePluginIOS()
		{
		}

		public static void Register()
		{
		}
		
		public static void SetupShare(string target, Dictionary < string, object > config)
		{
		}

		public static void ShareImage(byte[] bytes, string text, string url)
		{
		}
		
		public static void ShareImageWithWeixin(byte[] bytes, string text, string url)
		{
		}
	}
}
