/*
 * Declares the contracts that a platform ad layer implements for interstitial and native banner
 * ads. Most calls are keyed by a placement id string. Extra options are passed as a JSON string,
 * except for banner display, which takes a string dictionary and an ATRect giving where to draw.
 */
using AnyThinkAds.Api;
using AnyThinkAds.Common;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace AnyThinkAds.Common
{
    public interface IATInterstitialAdClient
    {
        void loadInterstitialAd(string placementId, string mapJson);

        void setListener(ATInterstitialAdListener listener);

        bool hasInterstitialAdReady(string placementId);

        string checkAdStatus(string placementId);

        void showInterstitialAd(string placementId, string mapJson);

        void cleanCache(string placementId);
    }
    public interface IATNativeBannerAdClient
    {
        void loadAd(string placementId, string mapJson);

        bool adReady(string placementId);

        void setListener(ATNativeBannerAdListener listener);

        void showAd(string placementId, ATRect rect, System.Collections.Generic.Dictionary<string, string> pairs);

        void removeAd(string placementId);
    }
}
