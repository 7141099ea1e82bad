/*
 * Static entry points matching OfferWallManager's setup, show, load and spend slots. Alongside
 * them sit static directPlay and musicMuted flags and separate iOS and Android hook actions, which
 * start null and have methods of the same names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lanroro
{
	public class OfferWallPluginTapjoy
	{
		static bool directPlay = false;
		
		static bool musicMuted;
		
		static Action _HookiOS = null;
		static Action _HookAndroid = null;
		
		public OfferWallPluginTapjoy()
		{
		}

		public static void Register()
		{
		}

		public static void SetupOfferWall(string target, Dictionary < string, object > config)
		{
		}
		
		public static void ShowOfferWall()
		{
		}
		
		public static void LoadBalance()
		{
		}
		
		public static void SpendBalance(int balance)
		{
		}
		
		static void HookiOS()
		{
		}

		static void HookAndroid()
		{
		}
	}
}
