/*
 * Loads the configs listed for configsLevel as soon as the object wakes.
 */
using UnityEngine;

using Lanroro;

public class AutoLoadConfigs : MonoBehaviour {
	public int configsLevel;
	
	void Awake() {
		ConfigsBootstrapper.LoadConfigs(configsLevel);
	}
}
