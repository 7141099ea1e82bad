/*
 * Product describes one purchasable item, and StoreConfig names a plugin and maps string keys to
 * products. StoreManager, derived from Config with those two types, reaches native stores only
 * through static delegate slots that start null. Results come back as static events for fetched
 * products, purchases and restores, each with an error event that carries a message string. Static
 * storeFile and cacheFile are SecurityFile instances over string-to-int and string-to-string
 * dictionaries. Static buying, fetching and restoring flags all start false.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using MiniJSON;
using Lanroro;

namespace Lanroro
{
	/// <summary>
	/// Serializable, so Unity can store Product values in inspector fields and serialized assets.
	/// </summary>
	[Serializable]
	public class Product
	{
		public string	id;
		public string	price;
		public string	title;
		public string	desc;
		public int 	type;
		public string	name;
		public int 	count;
		public int	days;
		public bool		free;
		
		public Product()
		{ }
	}
	
	public class StoreConfig
	{
		public string plugin;
		/// <summary>
		/// Starts as an empty dictionary, so a config with no products gives an empty map rather
		/// than null.
		/// </summary>
		public Dictionary < string, Product > products = new Dictionary < string, Product >();
		
		public StoreConfig()
		{ }
	}
	
	public class StoreManager : Config < StoreManager, StoreConfig >
	{
		public static Action _SetupStore = null;
		public static Func < bool > _CanMakePayments = null;
		public static Func < string, bool > _IsProductReady = null;
		public static Action < string[] > _FetchProducts = null;
		public static Action < string > _Purchase = null;
		public static Action _RestorePurchases = null;
		public static Func < bool > _CanRestore = null;

		// event
		public static event Action onProductsFetched;

		public static event Action < string > onProductsFetchedError;

		public static event Action < string > onPurchased;

		/// <summary>
		/// Its two strings fit the id and error parameters of
		/// StorePurchaseTransaction.OnPurchasedError.
		/// </summary>
		public static event Action < string, string > onPurchasedError;

		public static event Action onRestored;

		public static event Action < string > onRestoredError;

		public static SecurityFile < Dictionary < string, int > > storeFile = null;
		public static SecurityFile < Dictionary < string, string > > cacheFile = null;
		
		Dictionary < string, string > productKeyMaps = null;
		
		public StoreManager()
		{}

		static bool restoring = false;

		void Reset()
		{}

		protected override void Setup()
		{ 
		}
		
		// clear all purchases, only test
		public void ClearPurchases()
		{}

		public void BonuseProduct(string identifier, int count)
		{}
		
		void OnRestored(string jsonString)
		{}
		
		void OnRestoredError(string error)
		{}

		static bool buying = false;
		public bool	useKeychainInIOS;
		string			purchasingProduct;

		void OnPurchased()
		{}

		void OnPurchasedError(string error)
		{}

		static bool fetching = false;

		void OnProductsFetched(string jsonString)
		{
		}

		void OnProductsFetchedError(string error)
		{
		}
	}
}
