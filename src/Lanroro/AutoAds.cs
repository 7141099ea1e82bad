/*
 * Plays or caches a Vungle advert for each configured identifier. It does so once at Start, when
 * the player is not ad-free and selfShow is set, and again each time a full-screen ad is
 * dismissed.
 */
namespace Lanroro {
    public class AutoAds : SingletonAuto<AutoAds> {
        public string[] identifiers = new string[]{};
        public bool isAdFree       = false;
        public bool selfShow       = true;

        public static string prefabName = null;
        
        void Start() {
            DontDestroyOnLoad(this);
            
            // This handler does not check isAdFree or selfShow.
            AdsManager.onAdsDismissFullScreen += () => {
                foreach (string identifier in identifiers) {
                    VungleAdvert(identifier);
                }
            };
            
            if (!isAdFree && selfShow) {
                foreach (string identifier in identifiers) {
                    VungleAdvert(identifier);
                }
            }
        }
        
        /// <summary>
        /// Plays the advert when one is ready; otherwise it asks for one to be cached so a later
        /// call can play it.
        /// </summary>
        void VungleAdvert(string identifier) {
            if (VunglePlugin.isAdvertAvailable(identifier)) {
            	VunglePlugin.playAdvert(identifier, 0.0f, 0.0f);
            }
    		else {
    			VunglePlugin.cacheAdvert(identifier);
    		}
        }
    }
}
