/*
 * Shows TapsellPlus ads: a banner once the scene starts online, and interstitial or rewarded-video
 * ads that Controller requests. Each request saves the returned response id in the shared
 * _responseId and then calls its matching Show method, so a Show uses the latest response of any
 * ad kind. The "noAD" PlayerPrefs flag, which Controller.shopItem sets, blocks the banner and
 * unrewarded ads but lets rewarded ones through. Rewards go back into Controller as coins or a
 * hint.
 */
using TapsellPlusSDK;
using UnityEngine;
public class AD : MonoBehaviour {
	public string key = "YOUR_TAPSELL_APP_KEY";
	Controller controller;
	public string bannerStandard = "YOUR_BANNER_ZONE_ID";
	public string bannerInterstitial = "YOUR_INTERSTITIAL_ZONE_ID";
	public string videoReward = "YOUR_REWARDED_VIDEO_ZONE_ID";
	public string videoInterstitial = "YOUR_VIDEO_INTERSTITIAL_ZONE_ID";
	public string _responseId;
	void Start () {
		controller = FindObjectOfType<Controller>();
		if (PlayerPrefs.GetInt("noAD") == 1) {
			controller.NoAdsButton.SetActive(false);
		}
		// Ads are set up only when a carrier or local network is reported; offline, this method
		// neither shows freeCoin nor requests a banner.
		if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
			TapsellPlus.Initialize(key, (string adNetworkName) => {
				Debug.Log(adNetworkName + " Initialized Successfully.");
				
			}, (TapsellPlusAdNetworkError error) => {
				Debug.Log(error.ToString());
				
			});
			TapsellPlus.SetGdprConsent(true);
			controller.freeCoin.SetActive(true);
			// Invoke finds RequestBanner by its name as a string, so renaming that method stops
			// the banner; the delay starts when Initialize is called, not when it succeeds.
			Invoke("RequestBanner",3);
		}
	}
	
	/// <summary>
	/// shopItem deactivates this object for the no-ads item, which runs OnDisable and hides a
	/// banner already on screen.
	/// </summary>
	void OnDisable() {
		TapsellPlus.HideStandardBannerAd();
	}
	
	public void RequestBanner () {
		if (PlayerPrefs.GetInt("noAD") == 1) {
			return;
		}
		TapsellPlus.RequestStandardBannerAd(bannerStandard, 1, (tapsellPlusAdModel) => {
				Debug.Log("on response " + tapsellPlusAdModel.responseId);
				_responseId = tapsellPlusAdModel.responseId;
				ShowBanner ();
			}, (TapsellPlusRequestError error) => {
				Debug.Log("Error " + error.message);
			});
	}
	
	public void ShowBanner () {
		if (PlayerPrefs.GetInt("noAD") == 1) {
			return;
		}
		TapsellPlus.ShowStandardBannerAd(_responseId, 2, 5, (tapsellPlusAdModel) => {
				Debug.Log("onOpenAd " + tapsellPlusAdModel.zoneId);
			}, (error) => {
				Debug.Log("onError " + error.errorMessage);
			});
	}
	
	public void RequestInterstitial (bool rewarded) {
		// With noAD at 1 and rewarded true, the request still goes ahead.
		if (PlayerPrefs.GetInt("noAD") == 1 && rewarded == false) {
			return;
		}
		TapsellPlus.RequestInterstitialAd(bannerInterstitial, (tapsellPlusAdModel) => {
				Debug.Log("on response " + tapsellPlusAdModel.responseId);
				_responseId = tapsellPlusAdModel.responseId;
				ShowInterstitial (rewarded);
			}, (TapsellPlusRequestError error) => {
			Debug.Log("Error " + error.message);
			// A failed interstitial falls back to the video zone with the same rewarded flag, so a
			// reward can still be paid.
			RequestVideoInterstitial(rewarded);
		});
	}
	
	public void ShowInterstitial (bool rewarded) {
		if (PlayerPrefs.GetInt("noAD") == 1 && rewarded == false) {
			return;
		}
		TapsellPlus.ShowInterstitialAd(_responseId, (tapsellPlusAdModel) => {
				Debug.Log("onOpenAd " + tapsellPlusAdModel.zoneId);
			}, (tapsellPlusAdModel) => {
				Debug.Log("onCloseAd " + tapsellPlusAdModel.zoneId);
				// A rewarded interstitial pays on close, through shopItem("freecoin").
				if (rewarded == true) {
					controller.shopItem("freecoin");
				}
			}, (error) => {
				Debug.Log("onError " + error.errorMessage);
			});
	}
	
	public void RequestVideoInterstitial (bool rewarded) {
		if (PlayerPrefs.GetInt("noAD") == 1 && rewarded == false) {
			return;
		}
		TapsellPlus.RequestRewardedVideoAd(videoInterstitial, (tapsellPlusAdModel) => {
				Debug.Log("on response " + tapsellPlusAdModel.responseId);
				_responseId = tapsellPlusAdModel.responseId;
				ShowVideoInterstitial (rewarded);
			}, (TapsellPlusRequestError error) => {
				Debug.Log("Error " + error.message);
			});
	}
	public void ShowVideoInterstitial (bool rewarded) {
		if (PlayerPrefs.GetInt("noAD") == 1 && rewarded == false) {
			return;
		}
		TapsellPlus.ShowRewardedVideoAd(_responseId, (tapsellPlusAdModel) => {
				Debug.Log("onOpenAd " + tapsellPlusAdModel.zoneId);
			}, (tapsellPlusAdModel) => {
				Debug.Log("onReward " + tapsellPlusAdModel.zoneId);
				if (rewarded) {
					controller.iHints++;
					controller.HintiWahanto();
				}
			}, (tapsellPlusAdModel) => {
				Debug.Log("onCloseAd " + tapsellPlusAdModel.zoneId);
			}, (error) => {
				Debug.Log("onError " + error.errorMessage);
			});
	}
}
