/*
 * A component for one product fetch. NewTransaction takes a success handler and an error handler
 * that receives a message. It has fields for both handlers and static onStart and onEnd actions.
 */
using System;
using UnityEngine;

namespace Lanroro
{
	public class StoreFetchProductsTransaction : MonoBehaviour
	{
		Action onSuccess;
		Action < string > onFail;

		public static Action onStart;
		public static Action onEnd;

		public StoreFetchProductsTransaction()
		{ }

		public static void NewTransaction(Action successHandler, Action < string > errorHandler)
		{
		}

		void StartTransaction()
		{
		}

		void EndTransaction()
		{
		}

		void OnProductsFetched()
		{
		}

		void OnProductsFetchedError(string error)
		{
		}
	}
}
