/*
 * Static iOS store entry points with a static target name. UnityCallbackDelegate gives the shape
 * of a native callback that receives the object name, command name and command data as raw
 * pointers.
 */
using System;

using UnityEngine;

using MiniJSON;

namespace Lanroro
{
	public class StorePluginIOS
	{
		public static string target;

		public delegate void UnityCallbackDelegate(System.IntPtr objectName, System.IntPtr commandName, System.IntPtr commandData);

		public StorePluginIOS()
		{ }
		
		public static void Register()
		{
		}

		public static void SetupStore()
		{
		}

		public static void FetchProducts(string[] products)
		{
		}

		public static void Restore()
		{
		}

		public static void Purchase(string identifier)
		{
		}
	}
}
