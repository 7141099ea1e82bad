/*
 * Binds only ChartBoostManager's setup hook, to an empty handler; the other hooks stay unset.
 */
using System.Collections.Generic;

namespace Lanroro {
	public class ChartBoostPluginIOS {
		
		public static void Register() {
			ChartBoostManager._SetupChartBoost			= SetupChartBoost;
		}
		
		public static void SetupChartBoost(string target, Dictionary<string, string> config) {}
	}
}
