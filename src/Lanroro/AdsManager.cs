using System;
using System.Collections.Generic;

namespace Lanroro {
	public class AdsManager : Config<AdsManager, Dictionary<string, object>> {
		
		#region Unity Event
		
		public static Action<string, Dictionary<string, object>> _AdsSetup = null;
		
		public static Action<float, float> _AdsShow = null;
		
		public static Action _AdsRemove = null;
		
		#endregion
		
		#region AdsListener
		
		public static event Action onAdsPresentFullScreen;
		
		public static event Action onAdsDismissFullScreen;
		
		#endregion
		
		#region Interface
		
		void Reset() {
			threadSafe = false;
			plugin  	= "AdsPluginDefault";
			
			#if UNITY_IPHONE
			plugin      = "AdsPluginIOS";
			#endif
		}

		protected override void Setup() {
			if (_AdsSetup != null) {
				_AdsSetup(gameObject.name, content);
			}
		}
		
		public void ShowAds(float x, float y) {
			if (_AdsShow != null) {
				_AdsShow(x, y);
			}
		}
		
		public void RemoveAds() {
			if (_AdsRemove != null) {
				_AdsRemove();
			}
		}
		
		#endregion
		
		#region AdsCallbacks
		
		private void OnAdsPresentFullScreen() {
			if (onAdsPresentFullScreen != null) {
				onAdsPresentFullScreen();
			}
		}
		
		private void OnAdsDismissFullScreen() {
			if (onAdsDismissFullScreen != null) {
				onAdsDismissFullScreen();
			}
		}
		#endregion
		
	}
}
