using System;
using System.Collections.Generic;

using LitJson;

namespace Lanroro {
	public class ChartBoostManager : Config<ChartBoostManager, Dictionary<string, string>> {
		public static Action<string, Dictionary<string, string>> _SetupChartBoost = null;

		public static Action _ChartBoostCacheMoreGames = null;
		
		public static Action _ChartBoostCacheInterstitial = null;
		
		public static Func<bool> _ChartBoostHasCachedInterstitial = null;
		
		public static Action _ChartBoostShowInterstitial = null;
		
		public static Action _ChartBoostShowMoreGames = null;
		
		public static Func<bool> _ChartBoostHasCachedMoreGames = null;
		
		public static Action _ChartBoostStartSession = null;
		
		#region ChartBoostListener
		
		public static event Action onInterstitialDimissed;
		
		public static event Action onInterstitialClosed;
		
		public static event Action onMoreGamesDimissed;
		
		public static event Action onMoreGamesClosed;
		
		public static event Action onInterstitialCached;
		
		public static event Action onMoreGamesCached;
		
		#endregion
		
		public static string prefabName;
		#region Interface

		void Reset() {
			threadSafe  = false;
			plugin		= "ChartBoostPluginDefault";
			
			#if UNITY_IPHONE
			plugin      = "ChartBoostPluginIOS";
			#endif
		}
		
		protected override void Setup() {
			if (_SetupChartBoost != null) {
				_SetupChartBoost(gameObject.name, content);
			}
		}

		public void ShowInterstitial() {
			if (_ChartBoostShowInterstitial != null) {
				_ChartBoostShowInterstitial();
			}
		}
		
		public void StartSession() {
			if (_ChartBoostStartSession != null) {
				_ChartBoostStartSession();
			}
		}
		
		public void CacheInterstitial() {
			if (_ChartBoostCacheInterstitial != null) {
				_ChartBoostCacheInterstitial();
			}
		}
		
		public void ShowMoreGames() {
			if (_ChartBoostShowMoreGames != null) {
				_ChartBoostShowMoreGames();
			}
		}
		
		public void CacheMoreGames() {
			if (_ChartBoostCacheMoreGames != null) {
				_ChartBoostCacheMoreGames();
			}
		}
		
		#endregion
		
		#region ChartBoostCallbacks
		
        private void OnChartBoostInterstitialDimissed() {
            if (onInterstitialDimissed != null) {
                onInterstitialDimissed();
            }
        }
        
        private void OnChartBoostInterstitialClosed() {
            if (onInterstitialClosed != null) {
                onInterstitialClosed();
            }
        }

        private void OnChartBoostMoreGamesDimissed() {
            if (onMoreGamesDimissed != null) {
                onMoreGamesDimissed();
            }
        }
        
        private void OnChartBoostMoreGamesClosed() {
            if (onMoreGamesClosed != null) {
                onMoreGamesClosed();
            }
        }
        
        private void OnChartBoostInterstitialCached() {
            if (onInterstitialCached != null) {
                onInterstitialCached();
            }
        }
        
        private void OnChartBoostMoreGamesCached() {
            if (onMoreGamesCached != null) {
                onMoreGamesCached();
            }
        }
        
		#endregion
		
		#region Unity Callbacks
		void OnApplicationPause(bool pause) {
		}
		#endregion
	}
}
