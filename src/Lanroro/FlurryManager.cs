using System.Collections.Generic;

using UnityEngine;

namespace Lanroro {
	public class FlurryManager : SingletonAuto<FlurryManager> {
		public static string apiKey      = null;
		
		public static string targetName;
        
		private static bool initialised = false;
		
		public void Initialise() {
			gameObject.AddComponent("FlurryPluginWrapper");
			
#if UNITY_ANDROID && !UNITY_EDITOR
			FlurryPluginWrapper.Instance.SetLogEnabled(true);
			FlurryPluginWrapper.Instance.StartSession(apiKey);
			initialised = true;
			
			ISN_Logger.log("FlurryPluginWrapper StartSession");
#endif
		}
		
		void Awake() {
			DontDestroyOnLoad(gameObject);
			Initialise();
			FlurryManager.instance.name = "FlurryManager";
		}
		
		public override void OnDestroy() {
#if UNITY_ANDROID && !UNITY_EDITOR
			FlurryPluginWrapper.Instance.EndSession();
#endif
		}
		
        public void LogEvent(string eventName)
        {
        #if UNITY_ANDROID && !UNITY_EDITOR
			if (initialised) {
				FlurryPluginWrapper.Instance.LogEventWithParameters(eventName, new string[]{ "_Unity_Version", Application.unityVersion });	
			}
		#endif
        }

        public void LogEvent(string eventName, Dictionary<string,string> dict)
        {
		#if UNITY_ANDROID && !UNITY_EDITOR
			if (initialised) {	
				List<string> eventParameter = new List<string>(dict.Count * 2 + 2);
				foreach(KeyValuePair<string, string> pair in dict)
				{
					eventParameter.Add(pair.Key);
					eventParameter.Add(pair.Value);
				}
				
				eventParameter.Add("_Unity_Version");
				eventParameter.Add(Application.unityVersion);
				
				FlurryPluginWrapper.Instance.LogEventWithParameters(eventName, eventParameter.ToArray());
			}
		#endif
		}
	}
}
