using UnityEngine;

/// <summary>
/// T is limited to MonoBehaviour types; the static instance is kept per closed generic type.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;
	public Singleton()
	{ }

	static object _lock = null;

	public virtual void OnDestroy()
	{ }
}
