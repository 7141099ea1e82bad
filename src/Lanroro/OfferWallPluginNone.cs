using System.Collections.Generic;
using UnityEngine;

namespace Lanroro
{
	/// <summary>
	/// Static register, setup, show, load and spend entry points with the same shapes as
	/// OfferWallManager's delegate slots.
	/// </summary>
	public class OfferWallPluginNone
	{
		public OfferWallPluginNone()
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
