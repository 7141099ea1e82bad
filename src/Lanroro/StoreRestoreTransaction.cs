/*
 * A component for one restore of purchases. It has a success handler and an error handler that
 * takes a message, static onStart and onEnd actions, and callbacks for the restore result and its
 * error.
 */
using System;

using UnityEngine;

namespace Lanroro
{
	public class StoreRestoreTransaction : MonoBehaviour
	{
		Action onSuccess;
		Action <string> onFail;
		
		public static Action onStart;
		public static Action onEnd;

		public StoreRestoreTransaction()
		{ }

		public static void NewTransaction(Action successHandler, Action <string> errorHandler)
		{ }

		void StartTransaction()
		{ }
		
		void EndTransaction()
		{ }

		void OnRestored() { }
		
		void OnRestoredError(string error) { }
	}
}
