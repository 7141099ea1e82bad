/*
 * Hooks Unity's Start and OnEnable, with a private flag that starts false.
 */
using UnityEngine;

using Lanroro;

public class AutoFetchProducts : MonoBehaviour
{
	bool mStarted = false;
	
	public AutoFetchProducts()
	{ }

	void Start()
	{
	}

	void OnEnable()
	{
	}
}
