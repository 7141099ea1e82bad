using UnityEngine;

public class DoNotDestroy : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		// Keeps the whole GameObject, not just this component, across scene loads.
		DontDestroyOnLoad(transform.gameObject);
	}
}
