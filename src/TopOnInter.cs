/*
 * Wraps one AnyThink interstitial placement in static calls. loadInterstitialAd makes one shared
 * listener on first use and asks the SDK for an ad, isReady asks the SDK whether one is loaded,
 * and showInterstitialAd plays it. The listener logs each stage, reports a show through
 * UMMgr.UMEvent_Ads, and asks for the next ad when one closes.
 */
using AnyThinkAds.Api;
using UnityEngine;

/// <summary>
/// Static wrapper around one AnyThink interstitial placement. Closing the ad loads the next one.
/// </summary>
public class TopOnInter {
    static string mPlacementId_interstitial_all = SDKConst.AD_INTER;

    static ATInterstitialCallbackListener callbackListener;

    public static void loadInterstitialAd() {
        Debug.Log ("Developer load interstitial, unit id = " + mPlacementId_interstitial_all);
        // The listener is registered only on the first load.
        if (callbackListener == null) {
            callbackListener = new ATInterstitialCallbackListener();
            ATInterstitialAd.Instance.setListener(callbackListener);
        }
        ATInterstitialAd.Instance.loadInterstitialAd(mPlacementId_interstitial_all);
    }

    /// <summary>
    /// Only asks the SDK and starts no load, so it answers false until some load has completed.
    /// </summary>
    public static bool isReady() {
        var isCanShow = ATInterstitialAd.Instance.hasInterstitialAdReady(mPlacementId_interstitial_all);
        Debug.Log ("Developer isReady interstitial...." + isCanShow);
        return isCanShow;
    }

    /// <summary>
    /// Does not check isReady itself; the caller decides whether an ad is there before calling.
    /// </summary>
    public static void showInterstitialAd() {
        Debug.Log ("Developer show interstitial....");
        ATInterstitialAd.Instance.showInterstitialAd(mPlacementId_interstitial_all);
    }

    private class ATInterstitialCallbackListener :ATInterstitialAdListener {
        public void onInterstitialAdLoad(string unitId) {
            Debug.Log ("Developer onInterstitialAdLoad------:" + unitId);
        }

        public void onInterstitialAdShow(string unitId, ATCallbackInfo callbackInfo) {
            // Counted when shown rather than when closed, so an ad that is shown but never closed
            // is still reported.
            UMMgr.UMEvent_Ads (1, 0);
            Debug.Log ("Developer onInterstitialAdShow------:" + unitId);
        }

        public void onInterstitialAdFailedToShow(string unitId) {
            Debug.Log ("Developer onInterstitialAdFailedToShow------:" + unitId);
        }

        public void onInterstitialAdClose(string unitId, ATCallbackInfo callbackInfo) {
            Debug.Log ("Developer onInterstitialAdClose------:" + unitId);
            // The reload comes on close so the next ShowInterAd can find one ready.
            loadInterstitialAd ();
        }
    }
}
