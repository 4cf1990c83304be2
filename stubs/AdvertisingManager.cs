// Stand-in for the ad service, which is not rebuilt: it prints each request and shows nothing.
using UnityEngine;

public static class AdvertisingManager
{
	public enum AdvertisingTimingMode
	{
		EpiStoryFull,
	}

	public static void ShowInterstitial(AdvertisingTimingMode timing)
	{
		Debug.Log("Advertising: interstitial " + timing);
	}

	public static void SetBannerVisible(bool visible)
	{
		Debug.Log("Advertising: banner " + (visible ? "shown" : "hidden"));
	}
}
