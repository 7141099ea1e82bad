/*
 * Derives from Config, with itself and a string-to-object dictionary as its type arguments. It
 * reaches the offer wall only through static delegate slots, which all start null, and reports
 * earnings through the static onOfferWallEarned event. Its handlers cover connecting, showing and
 * closing the wall, and loading, earning and spending the balance. The public charging count and
 * the private loadedBalance, both starting at zero, are the state these handlers share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lanroro
{
	public class OfferWallManager : Config < OfferWallManager, Dictionary < string, object > >
	{
		public static Action < string, Dictionary < string, object > > _SetupOfferWall = null;
		public static Action _ShowOfferWall = null;
		public static Action _LoadBalance = null;
		public static Action < int > _SpendBalance = null;
		/// <summary>
		/// Tells whether the wall can be shown; null until something assigns it.
		/// </summary>
		public static Func < bool > _CanShowOfferWall = null;
		
		// event
		public static Action<int> onOfferWallEarned;
		
		public int charging = 0;
		
		int loadedBalance = 0;
		
		public OfferWallManager()
		{
		}
		
		protected override void Setup()
		{
		}
		
		#region onOfferWall
		public void ShowOfferWall()
		{ }
		
		void OnOfferWallConnected()
		{ }
		
		void LoadBalance()
		{ }

		void OnOfferWallClosed()
		{ }
		
		void OnBalanceLoaded(int balance)
		{ }

		void OnBalanceEarned()
		{ }
		
		public void SpendBalance(int balance)
		{ }

		public void SpendBalance()
		{ }
		
		void OnBalanceSpent()
		{ }
		
		void OnBalanceSpendFailed()
		{ }
		#endregion // OfferWall
	}
}
