/*
 * Renames scene objects to localised text. On Start, if the system language is in languages, the
 * profile at the same index is used: its JSON maps each field key to a text, and the objects whose
 * profile key equals that text are gathered. Then, for each key that fieldTypeStr marks true,
 * those objects are renamed to LocalizationManager's string for that key. languages, profiles and
 * objectProfiles are parallel lists.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using LitJson;

namespace Lanroro {
    [Serializable]
    public class LocalizeObjectProfile {
        /// <summary>
        /// Parallel to values: keys[i] names values[i], and a key may repeat to group several
        /// objects.
        /// </summary>
        public List<string>             keys;
        
        public List<UnityEngine.Object> values;
        
        private Dictionary<string, UnityEngine.Object> dict;
    }
    
	public class LocalizeGameObject : MonoBehaviour {
		public string                     fieldTypeStr;
		public List<SystemLanguage>       languages;
		public List<string>               profiles;
		public List<LocalizeObjectProfile> objectProfiles;
		
		private Dictionary<string, object> dict;
		private Dictionary<string, bool>   fieldTypes;
        
		// Variables for saving Index. //
		private LocalizeObjectProfile          currentObjectProfile;
	
        void Awake() {
        }
		
		// Use this for initialization
		void Start() {
			Localize();
		}
		
		public void Localize() {
			// When the system language appears more than once, the last match wins. When it is
			// absent, dict stays null and ApplyLocalizeProfile does nothing.
			for (int i = 0; i < languages.Count; i++) {
				if (Application.systemLanguage == languages[i]) {
					PrepareLocalize(i);
				}
			}
		
			ApplyLocalizeProfile(false);
		}
		
        public void PrepareLocalize(int language)
        {
            dict       = new Dictionary<string, object>();
            fieldTypes = new Dictionary<string, bool>();
            
            // fieldTypeStr is a JSON object of key to boolean text. bool.Parse throws on anything
            // else.
            JsonData fieldTypesData = JsonMapper.ToObject(fieldTypeStr);
            
			foreach (var tuple in fieldTypesData)
			{
				string key     = ((KeyValuePair<string,JsonData>)tuple).Key;
        		string content = ((KeyValuePair<string,JsonData>)tuple).Value.ToString();
        		
        		fieldTypes[key] = bool.Parse(content);
			}
			
            // The language argument is an index into the parallel lists, not a SystemLanguage
            // value.
            this.currentObjectProfile = this.objectProfiles [language];
            
            JsonData profileData = JsonMapper.ToObject(profiles[language]);
            
            foreach (var tuple in profileData)
			{
				string classExp = ((KeyValuePair<string,JsonData>)tuple).Key;
        		string content  = ((KeyValuePair<string,JsonData>)tuple).Value.ToString();

                // Every key marked true in fieldTypes must also appear here, or
                // ApplyLocalizeProfile throws KeyNotFoundException. The entry's text names the
                // profile's objects: every value whose key is that text.
                List<object> objects = new List<object>();
                for (int i = 0; i < currentObjectProfile.keys.Count; i++) {
                    if (currentObjectProfile.keys[i] == content) {
                        objects.Add(currentObjectProfile.values[i]);
                    }
                }
                // An entry whose text matches no profile key gets an empty array, which renames
                // nothing.
                dict[classExp] = objects.ToArray();
			}
        }
		
		public void ApplyLocalizeProfile(bool awake) {
			if (dict == null) {
                return;
			}

			foreach (KeyValuePair<string, bool>	pair in fieldTypes) {
				if (pair.Value) {
					// Get falls back to the key itself, so a missing translation renames the
					// objects to the key.
					if (LocalizationManager.instance.Get(pair.Key) != null) {
						object[]	objects = dict[pair.Key] as object[];

						// The values stored by PrepareLocalize are object arrays, so this cast
						// succeeds for any present key.
						if (objects != null) {
							foreach (object item in objects) {
								(item as UnityEngine.Object).name =
									LocalizationManager.instance.Get(pair.Key);
							}
						} 
					}
				}
			}
		}
	}
}
