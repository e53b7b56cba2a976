/*
 * Keeps the latest instance in a static field on Awake, starts the ad service with GameId, and
 * passes show and hide requests on to it by placement name.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {
	public static AdsManager Instance;
	public string GameId;

	void Awake () {
		Instance = this;
		Advertisement.Initialize(GameId);
	}

	public void ShowInterstitial() {
		Advertisement.Show("video");
	}

	public void ShowUnityAdd() {
		Advertisement.Show("rewardedVideo");
	}

	public void HideBanner() {
		Advertisement.Banner.Hide();
	}
}
