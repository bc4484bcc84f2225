// Stand-ins for the two ad services, not the real ones: no network and no ads, they only say what they
// would show. Unity Ads (UnityEngine.Advertisements) is ready a second after it is initialised, as if
// loading its ad; Google Mobile Ads' demo script loads one interstitial on request and shows it once.
using UnityEngine;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		static double readyAt = double.MaxValue;
		public static void Initialize (string gameId, bool testMode) => readyAt = Engine.now + 1;
		public static bool IsReady () => Engine.now >= readyAt;
		public static void Show () => Debug.Log("Unity Ads: ad shown");
	}
}

namespace GoogleMobileAds.Api {
}

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	bool loaded;
	public void RequestInterstitial () => loaded = true;
	public void ShowInterstitial () {
		Debug.Log(loaded ? "AdMob: interstitial shown" : "AdMob: no interstitial loaded");
		loaded = false;
	}
}
