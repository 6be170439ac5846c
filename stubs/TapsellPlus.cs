// Stand-in for the TapsellPlus ad SDK, which is not here: the calls the game makes, answered at once.
// A request fills when its zone id is set; each response id shows once; a banner stays until hidden.
using System;
using System.Collections.Generic;

namespace TapsellPlusSDK {
	public class TapsellPlusAdModel {
		public string responseId, zoneId;
	}

	public class TapsellPlusRequestError {
		public string message;
	}

	public class TapsellPlusAdShowError {
		public string errorMessage;
	}

	public class TapsellPlusAdNetworkError {
		public string message;

		public override string ToString () {
			return message;
		}
	}

	public static class TapsellPlus {
		public static string banner;
		static Dictionary<string, string> responses = new Dictionary<string, string>();
		static int lastId;

		public static void Initialize (string key, Action<string> onSuccess, Action<TapsellPlusAdNetworkError> onError) {
			if (string.IsNullOrEmpty(key)) {
				onError(new TapsellPlusAdNetworkError { message = "no app key" });
			} else {
				onSuccess("TapsellPlus");
			}
		}

		/// <summary>
		/// Consent is dropped in this stub; the SDK passes it on to its ad networks.
		/// </summary>
		public static void SetGdprConsent (bool consent) {
		}

		static void Request (string zoneId, Action<TapsellPlusAdModel> onResponse, Action<TapsellPlusRequestError> onError) {
			if (string.IsNullOrEmpty(zoneId)) {
				onError(new TapsellPlusRequestError { message = "no ad in zone" });
				return;
			}
			string id = (++lastId).ToString();
			responses[id] = zoneId;
			onResponse(new TapsellPlusAdModel { responseId = id, zoneId = zoneId });
		}

		static TapsellPlusAdModel Show (string responseId, Action<TapsellPlusAdModel> onOpen, Action<TapsellPlusAdShowError> onError) {
			if (responseId == null || !responses.Remove(responseId, out string zoneId)) {
				onError(new TapsellPlusAdShowError { errorMessage = "no such response " + responseId });
				return null;
			}
			TapsellPlusAdModel model = new TapsellPlusAdModel { responseId = responseId, zoneId = zoneId };
			onOpen(model);
			return model;
		}

		public static void RequestStandardBannerAd (string zoneId, int bannerType, Action<TapsellPlusAdModel> onResponse, Action<TapsellPlusRequestError> onError) {
			Request(zoneId, onResponse, onError);
		}

		public static void ShowStandardBannerAd (string responseId, int horizontalGravity, int verticalGravity, Action<TapsellPlusAdModel> onOpen, Action<TapsellPlusAdShowError> onError) {
			if (Show(responseId, onOpen, onError) != null) {
				banner = responseId;
			}
		}

		public static void HideStandardBannerAd () {
			banner = null;
		}

		public static void RequestInterstitialAd (string zoneId, Action<TapsellPlusAdModel> onResponse, Action<TapsellPlusRequestError> onError) {
			Request(zoneId, onResponse, onError);
		}

		public static void ShowInterstitialAd (string responseId, Action<TapsellPlusAdModel> onOpen, Action<TapsellPlusAdModel> onClose, Action<TapsellPlusAdShowError> onError) {
			TapsellPlusAdModel model = Show(responseId, onOpen, onError);
			if (model != null) {
				onClose(model);
			}
		}

		public static void RequestRewardedVideoAd (string zoneId, Action<TapsellPlusAdModel> onResponse, Action<TapsellPlusRequestError> onError) {
			Request(zoneId, onResponse, onError);
		}

		public static void ShowRewardedVideoAd (string responseId, Action<TapsellPlusAdModel> onOpen, Action<TapsellPlusAdModel> onReward, Action<TapsellPlusAdModel> onClose, Action<TapsellPlusAdShowError> onError) {
			TapsellPlusAdModel model = Show(responseId, onOpen, onError);
			if (model != null) {
				// Here the reward and close follow the open at once; the SDK calls them only after
				// the video has played and the user closes it.
				onReward(model);
				onClose(model);
			}
		}
	}
}
