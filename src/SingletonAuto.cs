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

	/// <summary>
	/// The T in the scene, or a new GameObject carrying one; null once the instance has been destroyed on
	/// quitting.
	/// </summary>
	public static T instance
	{
		get
		{
			if (applicationIsQuitting) return null;
			return Singleton<T>.Instance;
		}
	}
	
	public virtual void OnDestroy()
	{
		applicationIsQuitting = true;
	}
}
