/*
 * Static entry points whose signatures fit OfferWallManager's delegate slots: setup with a target
 * and dictionary, show, load balance and spend an amount.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Lanroro
{
	public class OfferWallPluginDefault
	{
		public OfferWallPluginDefault()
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
	}
}
