// Stand-in for the ad service: no ad network; it prints that an interstitial ad is shown and counts it.
using UnityEngine;

public class AdsControl : MonoBehaviour
{
	public static AdsControl Instance;
	public int shown;

	void Awake()
	{
		Instance = this;
	}

	public void showAds()
	{
		shown++;
		print("interstitial ad shown (" + shown + ")");
	}
}
