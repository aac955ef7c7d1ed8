// Stand-in for the AnyThink SDK's interstitial: a load is ready on a later frame, a show is logged, closes on a later frame and uses the load up.
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public interface ATInterstitialAdListener {
        void onInterstitialAdLoad(string unitId);
        void onInterstitialAdShow(string unitId, ATCallbackInfo callbackInfo);
        void onInterstitialAdFailedToShow(string unitId);
        void onInterstitialAdClose(string unitId, ATCallbackInfo callbackInfo);
    }

    public class ATInterstitialAd {
        public static readonly ATInterstitialAd Instance = new ATInterstitialAd();

        ATInterstitialAdListener listener;
        readonly HashSet<string> loaded = new HashSet<string>();

        public void setListener(ATInterstitialAdListener listener) { this.listener = listener; }

        public void loadInterstitialAd(string placementId) {
            ATLater.Run(() => { loaded.Add(placementId); listener.onInterstitialAdLoad(placementId); });
        }

        public bool hasInterstitialAdReady(string placementId) { return loaded.Contains(placementId); }

        public void showInterstitialAd(string placementId) {
            if (!loaded.Remove(placementId)) {
                ATLater.Run(() => listener.onInterstitialAdFailedToShow(placementId));
                return;
            }
            Debug.Log("ATInterstitialAd shows " + placementId);
            // Show and close come back to back in one frame here, but the SDK reports close only
            // when the player dismisses the ad.
            ATLater.Run(() => {
                ATCallbackInfo info = new ATCallbackInfo();
                listener.onInterstitialAdShow(placementId, info);
                listener.onInterstitialAdClose(placementId, info);
            });
        }
    }
}
