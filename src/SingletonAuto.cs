using UnityEngine;

/// <summary>
/// Like Singleton, but it also keeps a quitting flag.
/// </summary>
public class SingletonAuto<T>  : MonoBehaviour where T : MonoBehaviour
{
	// Check to see if we're about to be destroyed.
	private static bool applicationIsQuitting = false;
	
	static T _instance;
	public SingletonAuto()
	{ }
	
	static object _lock = null;
	
	public virtual void OnDestroy()
	{}
}
