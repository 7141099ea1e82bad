/*
 * Once started, it caches a new ChartBoost interstitial or more-games page after one closes,
 * unless Common.isAdFree is set at that moment.
 */
using UnityEngine;

namespace Lanroro {
    public class AutoChartBoost : MonoBehaviour {
        public bool autoCache = false;
        
        void Start() {
            ChartBoostManager.onInterstitialClosed	+= OnInterstitialClosed;
            ChartBoostManager.onMoreGamesClosed		+= OnMoreGamesClosed;
        }
        
        /// <summary>
        /// Checks Common.isAdFree at close time, so buying ad removal stops the next cache request.
        /// </summary>
        private static void OnInterstitialClosed() {
        	if (Common.isAdFree) {
        		return;
        	}

        	ChartBoostManager.instance.CacheInterstitial();
        }
        
        private static void OnMoreGamesClosed() {
        	if (Common.isAdFree) {
        		return;
        	}
        	
        	ChartBoostManager.instance.CacheMoreGames();
        }
    }
}
