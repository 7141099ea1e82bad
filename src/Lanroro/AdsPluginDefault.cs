/*
 * Binds AdsManager's setup, show and remove hooks to empty handlers, so those ad calls run and do
 * nothing.
 */
using System.Collections.Generic;

namespace Lanroro {
	public class AdsPluginDefault {
		
		public static void Register() {
			AdsManager._AdsSetup		= AdsSetup;
			AdsManager._AdsShow			= AdsShow;
			AdsManager._AdsRemove		= AdsRemove;
		}

		public static void AdsSetup(string target, Dictionary<string, object> configs) {
		}

		public static void AdsShow(float x, float y) {
		}
		
		public static void AdsRemove() {
		}
	}
}
