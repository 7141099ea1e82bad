/*
 * A component published through the static instance field. It raises tapjoyEarnedHandler with an
 * earned coin count. It holds per-platform app IDs and secrets, a charging count starting at zero
 * and a showingOffer flag starting false. Its callbacks cover connection, ad loads, view closing,
 * and point loads and spends.
 */
using UnityEngine;


using Holoville.HOTween;
using Holoville.HOTween.Core;

using MiniJSON;

using Lanroro;

public class TapjoyManager : MonoBehaviour
{
	public static TapjoyManager instance;
	
	public delegate void OnTapjoyEarned(int coins);
	
	public event OnTapjoyEarned tapjoyEarnedHandler;

	public string 	iOS_appId;
	public string 	iOS_secret;
	public string 	android_appId;
	public string 	android_secret;

	int charging = 0;

	bool showingOffer = false;

	void Awake()
	{
	}
		
	public void ShowOffers()
	{
	}

	void TapjoyConnectSuccess()
	{ }

	void FullScreenAdLoaded()
	{ }

	void TapjoyViewClosed(TapjoyViewType type)
	{
	}

	void DailyRewardAdLoaded()
	{
	}
	
	void TapPointsLoaded(int points)
	{
	}
	
	void TapPointsSpent(int points)
	{ }
	
	void Charge()
	{}
}
