using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using GoogleMobileAds.Api;
public class unityAddShow : MonoBehaviour {



	void Start () {
        		// Needs a scene object named AddMob.
        		GameObject.Find ("AddMob").GetComponent<GoogleMobileAdsDemoScript> ().RequestInterstitial();
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);

		// Checked only once; Update never retries, so an unready ad is skipped.
		if (Advertisement.IsReady()){

			Advertisement.Show();
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
