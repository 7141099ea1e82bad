using System;
using System.Collections.Generic;

using UnityEngine;

using LitJson;

namespace Lanroro {
	public class LocalizationManager : SingletonAuto<LocalizationManager> {
		public SystemLanguage startingLanguage;
		
		// Internal editor test language //
		public bool           forceEditorLanguage;
		public SystemLanguage editorLanaguage;
		//----------------------------------
		
		private Dictionary<string, string>  mDictionary;
		
		private SystemLanguage              mLanguage;

		public SystemLanguage currentLanguage {
			set {
				if (mLanguage != value) {
					TextAsset tableInLanguage = null;
				  	tableInLanguage 		  = Resources.Load("Localization/Table/Table" + value .ToString()) as TextAsset;
					
					if (tableInLanguage == null) {
						value = SystemLanguage.English;
						
						if (value == mLanguage) {
							return ;
						}
						
						tableInLanguage = Resources.Load("Localization/Table/Table" + value.ToString()) as TextAsset;
					}
					
					mLanguage = value;
					
					Load(value, tableInLanguage);
				}
			}
		}
		
		void Awake() {
			Debug.Log("LocalizationManager.Awake");
			
			DontDestroyOnLoad(gameObject);

			#if UNITY_EDITOR
				if (!forceEditorLanguage) {
					editorLanaguage = Application.systemLanguage;
				}
				mLanguage = editorLanaguage;
			#else
			mLanguage = Application.systemLanguage;
			#endif

			TextAsset tableInLanguage = null;
			tableInLanguage 		  = Resources.Load("Localization/Table/Table" + mLanguage .ToString()) as TextAsset;
			
			if ( tableInLanguage == null ) {
#if UNITY_EDITOR
				if (!forceEditorLanguage) {
					mLanguage = SystemLanguage.English;
					tableInLanguage = Resources.Load("Localization/Table/Table" + mLanguage.ToString()) as TextAsset;
				} else {
					mLanguage = editorLanaguage;
					tableInLanguage = Resources.Load("Localization/Table/Table" + mLanguage.ToString()) as TextAsset;
				}
#else
				mLanguage = SystemLanguage.English;
                tableInLanguage = Resources.Load("Localization/Table/Table" + mLanguage.ToString()) as TextAsset;
#endif
			}
			
			Load(mLanguage, tableInLanguage);
		}
		
        private void Load(SystemLanguage language, TextAsset asset)
        {
			JsonData data = JsonMapper.ToObject(asset.ToString());
        	
        	mDictionary = new Dictionary<string, string>();
        	
			foreach (var tuple in data)
			{
				string key     = ((KeyValuePair<string,JsonData>)tuple).Key;
        		string content = ((KeyValuePair<string,JsonData>)tuple).Value.ToString();
        		
        		mDictionary[key] = content;
			}
        }
        
        public string Get(string key) {
			return this.GetValue(key);
		}
		
		private string GetValue(string key) {
			string res;
			string value = String.Empty;
			
			if (mDictionary != null && this.mDictionary.TryGetValue(key, out res)) {
				value = value + res;
			} else {
				value = value + key;
			}
			
			return value;
		}
	}
}
