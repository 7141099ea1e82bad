/*
 * Hooks Unity's Start and OnEnable, and has a Refresh step and a callback that takes a boolean
 * GameCircle activation result.
 */
using UnityEngine;

public class AutoDisableGameCircle : MonoBehaviour
{
	bool mStarted = false;
	
	public AutoDisableGameCircle()
	{ }

	void Start()
	{
	}

	void OnEnable()
	{
	}

	void Refresh()
	{
	}
	
	void _onActivateGameCircle(bool result)
	{
	}
}
