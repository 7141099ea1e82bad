/*
 * Binds ChartBoostManager's setup, cache and show hooks to empty handlers, so those calls run and
 * do nothing.
 */
using LitJson;

namespace Lanroro {
	public class ChartBoostPluginDefault {

		/// <summary>
		/// StartSession and the two has-cached checks are left unset, so ChartBoostManager's null
		/// checks skip them.
		/// </summary>
		public static void Register() {
			// System  //
			ChartBoostManager._SetupChartBoost			= SetupChartBoost;
			
			// Function  //
			ChartBoostManager._ChartBoostCacheMoreGames		= ChartBoostCacheMoreGames;
			ChartBoostManager._ChartBoostCacheInterstitial 	= ChartBoostCacheInterstitial;
			ChartBoostManager._ChartBoostShowInterstitial	= ChartBoostShowInterstitial;
			ChartBoostManager._ChartBoostShowMoreGames		= ChartBoostShowMoreGames;
		}
		
		/// <summary>
		/// Taking object lets this method bind to the setup hook, whose second parameter is a
		/// string dictionary.
		/// </summary>
		public static void SetupChartBoost(string target, object config) {}
		
		public static void ChartBoostCacheMoreGames() {}
		
		public static void ChartBoostCacheInterstitial() {}

		public static void ChartBoostShowInterstitial() {}
		
		public static void ChartBoostShowMoreGames() {}
		
	}
}
