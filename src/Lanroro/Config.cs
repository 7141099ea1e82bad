using System;

using UnityEngine;

using LitJson;

namespace Lanroro {
	public abstract partial class Config<T, Y> : SingletonAuto<T> where T : MonoBehaviour where Y : class {
		public string configName;

		/// <summary>
		/// The plugin class, Lanroro.&lt;plugin&gt;, whose Register binds this config's hooks.
		/// </summary>
		public string plugin;
		public bool threadSafe;
		
		public bool readFromStreaming;
		public bool readFormPersist  ;
		public bool readFromRemote   ;
		
		[NonSerialized]
		public bool			ready    ;
		[NonSerialized]
		public Y			content  ;

		protected abstract void Setup();
		
		void Awake() {
			if (ready) {
				Common.initializingConfigsCount--;
                
				if (Common.initializingConfigsCount <= 0) {
					Common.configsInitialized = true;
				}
			} else {
				RegisterPlugin(plugin);
				readFromStreaming    = true; ReadStreamingConfig();
				readFormPersist	  	 = true; ReadPersistConfig();
				readFromRemote	 	 = true; Common.instance.StartCoroutine(ReadConfig());
			}
		}



		void ReadStreamingConfig() {
		    
		    try {
		        #if UNITY_WEBPLAYER || UNITY_IPHONE
    				TextAsset textAsset = Resources.Load("Config/" + configName) as TextAsset;
    				
    				if (textAsset == null) {
    					return;
    				}
    				
    				byte[] rawBytes = textAsset.bytes;
    		    #else
    				string path = Application.streamingAssetsPath + "/Config/" + configName + ".cache";
    				
    				if (!System.IO.File.Exists(path)) {
    					return;
    				}
    
    				System.IO.FileStream fileStream = System.IO.File.Open( path, System.IO.FileMode.Open);
    				
    				byte[] encodedBytes;
    				byte[] testedBytes;
    					
    				encodedBytes			= new byte[fileStream.Length];
    				fileStream.Read(encodedBytes, 0, encodedBytes.Length);
    				
    				fileStream.Close();
    	
    				testedBytes = DigitalSignature.decrypt(encodedBytes);
    				
    				if (testedBytes[0] == 0x1f
    					&& testedBytes[1] == 0x8b  
    					&& testedBytes[2] == 0x08) {
    					testedBytes = DigitalSignature.unzip(testedBytes);
    				}
    	
    				byte[] rawBytes = testedBytes;
		        #endif
				
				string configString = System.Text.Encoding.UTF8.GetString(rawBytes);
				content             = LitJson.JsonMapper.ToObject< Y >(configString);

				
				ready = true; Setup();
			} catch(Exception e) {
				Debug.LogWarning(e);
				// Ignore if jsonFile not found.
			}
		}



		void ReadPersistConfig() {
			string persistName = Application.persistentDataPath + "/cache1/" + configName + ".cache";
			
			if (!System.IO.File.Exists(persistName)) {
				return;
			}
			
			try {
				System.IO.FileStream fileStream = System.IO.File.Open(persistName, System.IO.FileMode.Open);
				
				byte[] encodedBytes;
				byte[] testedBytes;
				
				encodedBytes			= new byte[fileStream.Length];
				fileStream.Read(encodedBytes, 0, encodedBytes.Length);
				
				fileStream.Close();
			
				testedBytes = DigitalSignature.decrypt(encodedBytes);
				
				if (testedBytes[0] != 0x7b
					|| testedBytes[1] != 0x22) {
					return;
				}

				string configString = System.Text.Encoding.UTF8.GetString(testedBytes);

				content             =  LitJson.JsonMapper.ToObject< Y >(configString);
				ready               =  true; Setup();
			} catch(Exception e) {
				Debug.LogWarning(e);
				// Ignore if jsonFile not found.
			}
		}

		protected void RegisterPlugin(string pluginName) {
			if (string.IsNullOrEmpty(pluginName)) {
				return;
			}

			Type pluginType = Type.GetType("Lanroro." + pluginName);

			if (pluginType == null) {
				Debug.LogWarning("No plugin named " + pluginName);
				return;
			}

			pluginType.GetMethod("Register").Invoke(null, null);
		}

		/// <summary>
		/// Fetches the config from Common's server, as plain JSON at server/configName.json; with no server
		/// it ends at once.
		/// </summary>
		System.Collections.IEnumerator ReadConfig() {
			string server = Common.instance.server;

			if (server == "") {
				yield break;
			}

			WWW www = new WWW(server + "/" + configName + ".json");
			yield return www;

			if (www.error != null) {
				Debug.LogWarning(configName + ": " + www.error);
				yield break;
			}

			OnServerFetched(www.text);
		}
		
		private void OnServerFetched(string configs) {
			ready    = true;
			
			content  = LitJson.JsonMapper.ToObject< Y >(configs);
                
			Setup ();

            if (Common.instance.server != "") {            	
	            Common.SavePersistConfig(configName, configs);
			}
		}
	}
}
