/*
 * A component for buying one identifier. It has a success handler that takes the id and an error
 * handler that takes the id and a message. Static onStart and onEnd actions bracket it. It carries
 * callbacks both for a product fetch and for the purchase itself, with StartPurchaseTransaction
 * apart from StartTransaction.
 */
using System;
using UnityEngine;

namespace Lanroro
{
	public class StorePurchaseTransaction : MonoBehaviour
	{
		Action < string > onSuccess;
		Action < string, string > onFail;
		string identifier;
		
		public static Action onStart;
		public static Action onEnd;

		public StorePurchaseTransaction()
		{ }

		public static void NewTransaction(string identifier, Action < string > successHandler, Action < string, string > errorHandler)
		{ }

		void StartTransaction()
		{ }

		void StartPurchaseTransaction()
		{ }
		
		void EndTransaction()
		{ }

		void OnProductsFetched()
		{ }

		void OnProductsFetchedError(string error)
		{ }


		void OnPurchased(string id)
		{ }

		void OnPurchasedError(string id, string error)
		{ }
	}
}
