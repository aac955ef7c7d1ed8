// Stand-in for the AnyThink SDK's rewarded video: a load is ready on a later frame, a show plays it through on a later frame and uses it up.
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public interface ATRewardedVideoListener {
        void onRewardedVideoAdLoaded(string unitId);
        void onRewardedVideoAdPlayStart(string unitId, ATCallbackInfo callbackInfo);
        void onReward(string unitId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayEnd(string unitId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayClosed(string unitId, bool isReward, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayFail(string unitId, string code, string message);
    }

    public class ATRewardedVideo {
        public static readonly ATRewardedVideo Instance = new ATRewardedVideo();

        ATRewardedVideoListener listener;
        readonly HashSet<string> loaded = new HashSet<string>();

        public void setListener(ATRewardedVideoListener listener) { this.listener = listener; }

        /// <summary>
        /// The body is empty here, so settings are dropped, while the SDK applies them to the
        /// placement.
        /// </summary>
        public void addsetting(string placementId, Dictionary<string, object> settings) { }

        public void loadVideoAd(string placementId, Dictionary<string, string> extra) {
            ATLater.Run(() => { loaded.Add(placementId); listener.onRewardedVideoAdLoaded(placementId); });
        }

        public bool hasAdReady(string placementId) { return loaded.Contains(placementId); }

        public void cleanAd(string placementId) { loaded.Remove(placementId); }

        public void showAd(string placementId) { showAd(placementId, null); }

        public void showAd(string placementId, Dictionary<string, string> extra) {
            if (!loaded.Remove(placementId)) {
                ATLater.Run(() => listener.onRewardedVideoAdPlayFail(placementId, "-1", "no ad loaded"));
                return;
            }
            Debug.Log("ATRewardedVideo plays " + placementId);
            // The whole play runs in one frame and is always rewarded here, while the SDK spreads
            // it over the video and rewards only when it is earned.
            ATLater.Run(() => {
                ATCallbackInfo info = new ATCallbackInfo();
                listener.onRewardedVideoAdPlayStart(placementId, info);
                listener.onReward(placementId, info);
                listener.onRewardedVideoAdPlayEnd(placementId, info);
                listener.onRewardedVideoAdPlayClosed(placementId, true, info);
            });
        }
    }
}
