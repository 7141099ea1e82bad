/*
 * Declares native functions that store and read values under string keys. The functions are linked
 * into the player through the __Internal import. One pair handles plain strings and the other
 * handles data already encoded as base64 text.
 */
using UnityEngine;
using System.Runtime.InteropServices;

namespace Lanroro
{
	public class KeychainHelper
	{
		[DllImport ("__Internal")]
		public static extern void SetKeychainValue(string key, string value);
		
		[DllImport ("__Internal")]
		public static extern string GetKeychainValue(string key);
		
		[DllImport ("__Internal")]
		public static extern void SetKeychainData(string key, string base64Value);
		
		[DllImport ("__Internal")]
		public static extern string GetKeychainData(string key);
	}
}
