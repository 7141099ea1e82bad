/*
 * Static store entry points for registering, setup, fetching by an identifier array, purchasing
 * one identifier, restoring and clearing purchases.
 */
using UnityEngine;

namespace Lanroro
{
	public class StorePluginDefault
	{
		public StorePluginDefault()
		{ }
		
		public static void Register()
		{
		}

		public static void SetupStore()
		{
		}
		
		public static void FetchProducts(string[] identifiers)
		{
		}
		
		public static void Purchase(string identifier)
		{
		}
		
		public static void RestorePurchases()
		{
		}
		
		public static void ClearPurchases()
		{
		}
	}
}
