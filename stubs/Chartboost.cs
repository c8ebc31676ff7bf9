// Stand-in for the Chartboost ad SDK, which can't be had here: each call logs what was asked of the
// network; no ad is fetched or shown.
using UnityEngine;

namespace ChartboostSDK
{
	public static class CBLocation
	{
		public const string Default = "Default";
	}

	public static class CBExternal
	{
		public static void init() => Debug.Log("Chartboost init");
		public static void cacheInterstitial(string location) => Debug.Log("Chartboost cacheInterstitial " + location);
		public static void showInterstitial(string location) => Debug.Log("Chartboost showInterstitial " + location);
	}
}
