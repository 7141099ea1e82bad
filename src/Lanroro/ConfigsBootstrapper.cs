/*
 * Creates the config components listed for a scene level. It reads Scripting.cache from streaming
 * assets, decrypts it, gunzips it when it starts with the gzip header, and parses it as a JSON
 * array indexed by level. For each component name listed at that level, it makes a GameObject
 * carrying a component of that name. Start loads nextLevel, waits until Common reports all configs
 * initialised, and then loads the following level.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

using UnityEngine;

using LitJson;

namespace Lanroro {
	public class ConfigsBootstrapper : MonoBehaviour {
		
		public int nextLevel     = 0;
		
		public 	GameObject configs;
		public 	GameObject common;
		public 	GameObject autoStarts;
		
		public static int preLevel = -1;
		
		public static void LoadConfigs(int level) {
			// Levels load only in rising order. After level 3 loads, a call for 3 or 2 returns at
			// once.
			if (preLevel >= level) {
				return ;
			}
			
			// preLevel is set before the file check, so a missing Scripting.cache still counts
			// that level as loaded.
			preLevel 			= level;
			
			string scriptingPath = Application.streamingAssetsPath + "/Scripting.cache";
			
			if (!File.Exists(scriptingPath)) {
				return;
			}
			
			FileStream fileStream = File.Open( scriptingPath, FileMode.Open);
			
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
			
			string configText = Encoding.UTF8.GetString(testedBytes);
			JsonData configs = JsonMapper.ToObject(configText);
			JsonData configLevel;
			
			// A level past the end of the array makes the index throw, and that level is treated
			// as having nothing to load.
			try {
				configLevel = configs[level];
			} catch (Exception e) {
				return;
			}
			
			foreach (JsonData config in configLevel) {
				// The object is named after the component it carries.
				GameObject go = new GameObject(config.ToString());
				go.AddComponent(config.ToString());
			}
		}
		
		// Use this for initialization
		IEnumerator Start () {
			DontDestroyOnLoad(this);
			
			// Load Configs of current level.
			LoadConfigs(nextLevel);
			
			// wait for common configs initialized
			while (!Common.configsInitialized) {
            	// Checks once per frame until the config count reaches zero.
            	yield return null;
        	}
			
			// Load Configs of next level.
			LoadConfigs(nextLevel + 1);

			yield break;
		}
	}
}
