// Stand-in for the Prime31 AdMob plugin, an ad service: it prints what the service would show.
using UnityEngine;

namespace Prime31
{
	public static class AdMobAndroid
	{
		static bool ready;

		public static void requestInterstitial(string unitId)
		{
			ready = true;
			Debug.Log("[admob] interstitial requested");
		}

		public static bool isInterstitialReady() => ready;

		public static void displayInterstitial()
		{
			ready = false;
			Debug.Log("[admob] interstitial shown");
		}

		public static void refreshAd() => Debug.Log("[admob] banner refreshed");

		public static void destroyBanner() => Debug.Log("[admob] banner destroyed");
	}
}
