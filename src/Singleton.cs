using UnityEngine;

/// <summary>
/// T is limited to MonoBehaviour types; the static instance is kept per closed generic type.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;
	public Singleton()
	{ }

	static object _lock = new object();

	/// <summary>
	/// The T in the scene, or a new GameObject carrying one.
	/// </summary>
	public static T Instance
	{
		get
		{
			lock (_lock)
			{
				if (_instance == null)
				{
					_instance = (T)FindObjectOfType(typeof(T));
					if (_instance == null)
						_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return _instance;
			}
		}
	}

	public virtual void OnDestroy()
	{ }
}
