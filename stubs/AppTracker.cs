// Stand-in for the Leadbolt (AppTracker) ad SDK, which can't be had here: each call logs what was
// asked of the network; no ad is fetched or shown.
using UnityEngine;

namespace AppTrackerUnitySDK
{
	public static class AppTrackerAndroid
	{
		public static void startSession(string appId) => Debug.Log("Leadbolt startSession " + appId);
		public static void loadModuleToCache(string placement) => Debug.Log("Leadbolt loadModuleToCache " + placement);
		public static void loadModule(string placement) => Debug.Log("Leadbolt loadModule " + placement);
	}
}
