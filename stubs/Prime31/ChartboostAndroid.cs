// Stand-in for Prime31's Chartboost plugin on Android: interstitial ads.
using UnityEngine;

namespace Prime31
{
	public static class ChartboostAndroid
	{
		public static int InitCount;

		public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
		{
			InitCount++;
			Host.Show("ad", "Chartboost started (" + appId + ")");
		}

		// Chartboost shows nothing before init.
		public static void showInterstitial(string location)
		{
			if (InitCount > 0)
				Host.Show("ad", "Chartboost interstitial (" + location + ")");
		}
	}
}
