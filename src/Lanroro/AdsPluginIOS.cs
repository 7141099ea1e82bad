/*
 * Binds only AdsManager's setup hook, to an empty handler; show and remove stay unset.
 */
using System.Collections.Generic;

namespace Lanroro {
	public class AdsPluginIOS {

		public static void Register() {
			AdsManager._AdsSetup		= AdsSetup;
		}

		public static void AdsSetup(string target, Dictionary<string, object> configs) {
			
		}
			
	}
}
