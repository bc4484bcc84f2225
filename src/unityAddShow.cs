using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using GoogleMobileAds.Api;
public class unityAddShow : MonoBehaviour {



	void Start () {
        		// Needs a scene object named AddMob.
        		GameObject.Find ("AddMob").GetComponent<GoogleMobileAdsDemoScript> ().RequestInterstitial();
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);

		// Initialization takes a while, so Update checks each frame, this one too, until it shows the ad.
	}
	
	// Update is called once per frame
	void Update () {
		if (Advertisement.IsReady()){
			Advertisement.Show();
			enabled=false;
		}
	}
}
