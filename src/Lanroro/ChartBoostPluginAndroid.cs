/*
 * An empty class that binds no ChartBoostManager hooks.
 */
namespace Lanroro {
	public class ChartBoostPluginAndroid {
	}
}
