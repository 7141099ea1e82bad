using System;

using UnityEngine;

namespace Lanroro {
	/// <summary>
	/// Field names must match the JSON keys, since LitJson maps public fields by name.
	/// </summary>
	[Serializable]
	public class CommonConfig {
		public string server;
		public string identifier;
		public string flurry;

		public int version;
	}

	public class Common : Config<Common, CommonConfig> {
		public static byte[] secret{
			set{ _secret = value; }
		}

		public static string channel {
			set { _channel = value; }
		}
	
		//--------------------------------------------
		/// <summary>
		/// Set once the player has paid for the removal of ads.
		/// </summary>
		public static bool isAdFree;

		/// <summary>
		/// The address configs are fetched from; empty when the config names none.
		/// </summary>
		public string server {
			get { return content == null || content.server == null ? "" : content.server; }
		}

		// While configs initialized complete this value will be set to true.
		public static bool configsInitialized;

		/// <summary>
		/// Config.Awake decrements this for each ready config and sets configsInitialized once it
		/// is zero or below.
		/// </summary>
		public static int initializingConfigsCount = 0;
		
		private static byte[] _secret;
		private static string _channel;

		//---------------------------
		// Country code support.
		public static string countryCode;
		public static bool fetchingCountryCode = false;

		/// <summary>
		/// Makes the cache0 and cache1 folders that saved files and configs go in, and hands the Flurry key
		/// to FlurryManager.
		/// </summary>
		protected override void Setup() {
			System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/cache0");
			System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/cache1");
			FlurryManager.apiKey = content.flurry;
		}

		public static void SavePersistFile(string name, string text) {
			// Persisted files go under cache0 and configs under cache1; the folder must already
			// exist, because File.Open does not create directories.
			string persistName = Application.persistentDataPath + "/cache0/" + name + ".cache";
			
			System.IO.FileStream fileStream = System.IO.File.Open(persistName, System.IO.FileMode.OpenOrCreate);
			
			byte[] bytesToEncode = System.Text.Encoding.UTF8.GetBytes(text);
			
			byte[] encodedBytes;
			encodedBytes = DigitalSignature.encrypt(bytesToEncode);
			
			// OpenOrCreate keeps a longer old file's tail, so the length is cut to the new size
			// before writing.
			fileStream.SetLength(encodedBytes.Length);
			fileStream.Write(encodedBytes, 0, encodedBytes.Length);
			
			fileStream.Close();
		}
		
		/// <summary>
		/// Same as the string overload, but the bytes are encrypted as given, with no UTF-8 step.
		/// </summary>
		public static void SavePersistFile(string name, byte[] bytes) {
			string persistName = Application.persistentDataPath + "/cache0/" + name + ".cache";
				
			System.IO.FileStream fileStream = System.IO.File.Open(persistName, System.IO.FileMode.OpenOrCreate);

			byte[] encodedBytes;
			encodedBytes = DigitalSignature.encrypt(bytes);
			
			fileStream.SetLength(encodedBytes.Length);
			fileStream.Write(encodedBytes, 0, encodedBytes.Length);
			
			fileStream.Close();
		}

		public static void SavePersistConfig(string name, string text) {
			// Config.ReadPersistConfig reads configs back from this same cache1 path.
			string persistName = Application.persistentDataPath + "/cache1/" + name + ".cache";
				
			System.IO.FileStream fileStream = System.IO.File.Open(persistName, System.IO.FileMode.OpenOrCreate);
	
			byte[] bytesToEncode = System.Text.Encoding.UTF8.GetBytes(text);
			
			byte[] encodedBytes;
			encodedBytes = DigitalSignature.encrypt(bytesToEncode);
			
			fileStream.SetLength(encodedBytes.Length);
			fileStream.Write(encodedBytes, 0, encodedBytes.Length);
			
			fileStream.Close();
		}
	}
}
