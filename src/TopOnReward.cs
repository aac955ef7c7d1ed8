/*
 * Drives rewarded video ads through the AnyThink SDK for one placement. loadVideo registers a
 * shared listener and per-network settings on first use, sets custom placement data and requests a
 * video. showVideo plays the video with a scenario extra, isReady checks availability, and cleanad
 * drops the loaded ad. The listener reports play start, click and reward to UMMgr.UMEvent_Ads with
 * codes 0, 1 and 2. Every close goes to AdMgr.RewardAdCallBack.
 */
using System.Collections.Generic;
using AnyThinkAds.Api;
using AnyThinkAds.Demo;
using AnyThinkAds.ThirdParty.MiniJSON;
using UnityEngine;

public class TopOnReward {
    /// <summary>
    /// The placement used by every load, show, readiness and clean call.
    /// </summary>
    static string mPlacementId_rewardvideo_all = "YOUR_REWARDED_PLACEMENT_ID";

    /// <summary>
    /// Sent as the Scenario value in the extras for showAd.
    /// </summary>
    static string showingScenario = "YOUR_REWARDED_PLACEMENT_ID";

    private ATRewardedVideo rewardedVideo;

    /// <summary>
    /// Static and created once, so the listener and the network settings are registered only on the
    /// first loadVideo.
    /// </summary>
    static ATCallbackListener callbackListener;

    /// <summary>
    /// Builds settings keyed by numeric strings, each value a JSON-serialized dictionary. Keys 2
    /// through 12, except 8, get an empty object. Keys 13, 14 and 15 carry options such as
    /// orientation 1, sound enabled, and a reward name with a count of 1.
    /// </summary>
    static Dictionary<string, object> addsetting() {
        Dictionary<string, object> localExtraAll = new Dictionary<string, object>();
        Dictionary<string, object> localExtra2 = new Dictionary<string, object>();
        // Adding the int to an empty string makes the key "2". Serializing an empty dictionary
        // gives "{}".
        localExtraAll.Add("" + 2, Json.Serialize(localExtra2));
        Dictionary<string, object> localExtra6 = new Dictionary<string, object>();
        localExtraAll.Add("" + 6, Json.Serialize(localExtra6));
        Dictionary<string, object> localExtra5 = new Dictionary<string, object>();
        localExtraAll.Add("" + 5, Json.Serialize(localExtra5));
        Dictionary<string, object> localExtra4 = new Dictionary<string, object>();
        localExtraAll.Add("" + 4, Json.Serialize(localExtra4));
        Dictionary<string, object> localExtra3 = new Dictionary<string, object>();
        localExtraAll.Add("" + 3, Json.Serialize(localExtra3));
        Dictionary<string, object> localExtra7 = new Dictionary<string, object>();
        localExtraAll.Add("" + 7, Json.Serialize(localExtra7));
        Dictionary<string, object> localExtra9 = new Dictionary<string, object>();
        localExtraAll.Add("" + 9, Json.Serialize(localExtra9));
        Dictionary<string, object> localExtra10 = new Dictionary<string, object>();
        localExtraAll.Add("" + 10, Json.Serialize(localExtra10));
        Dictionary<string, object> localExtra11 = new Dictionary<string, object>();
        localExtraAll.Add("" + 11, Json.Serialize(localExtra11));
        Dictionary<string, object> localExtra12 = new Dictionary<string, object>();
        localExtraAll.Add("" + 12, Json.Serialize(localExtra12));
        Dictionary<string, object> localExtraMediation13 = new Dictionary<string, object>();
        localExtraMediation13.Add("orientation", 1);
        localExtraMediation13.Add("isSoundEnable", true);
        localExtraMediation13.Add("isBackButtonImmediatelyEnable", false);
        localExtraAll.Add("" + 13, Json.Serialize(localExtraMediation13));
        Dictionary<string, object> localExtraMediation14 = new Dictionary<string, object>();
        localExtraMediation14.Add("enableConfirmationDialog", false);
        localExtraMediation14.Add("enableResultsDialog", false);
        localExtraAll.Add("" + 14, Json.Serialize(localExtraMediation14));
        Dictionary<string, object> localExtraMediation15 = new Dictionary<string, object>();
        localExtraMediation15.Add("requirePermission", true);
        localExtraMediation15.Add("orientation", 1);
        localExtraMediation15.Add("supportDeepLink", true);
        localExtraMediation15.Add("rewardName", "金币");
        localExtraMediation15.Add("rewardCount", 1);
        localExtraAll.Add("" + 15, Json.Serialize(localExtraMediation15));

        return localExtraAll;
    }

    public static void loadVideo() {

        if (callbackListener == null) {
            callbackListener = new ATCallbackListener();
            Debug.Log ("Developer init video....placementId:" + mPlacementId_rewardvideo_all);
            ATRewardedVideo.Instance.setListener(callbackListener);
            // The settings are attached once, before the first load request is sent.
            ATRewardedVideo.Instance.addsetting(mPlacementId_rewardvideo_all, addsetting());
        }
        // 下面的设置应该放在loadVideo之前.
        Dictionary<string, string> customData = new Dictionary<string, string>();
        customData.Add("placement_custom_key", "placement_custom");
        // Unlike the listener, the custom data is applied on every call, each time before the load
        // request.
        ATSDKAPI.setCustomDataForPlacementID(customData, mPlacementId_rewardvideo_all);

        Dictionary<string, string> loadExtra = new Dictionary<string, string>();
        loadExtra.Add("UserId", "test_user_id");
        loadExtra.Add("UserExtraData", "test_user_extra_data");
        ATRewardedVideo.Instance.loadVideoAd(mPlacementId_rewardvideo_all, loadExtra);
    }

    public static void showVideo() {
        Debug.Log("Developer show video....");
        Dictionary<string, string> showExtra = new Dictionary<string, string>();
        showExtra.Add("Scenario", showingScenario);
        // The request goes straight to the SDK with no readiness check, so callers should check
        // isReady first.
        ATRewardedVideo.Instance.showAd(mPlacementId_rewardvideo_all, showExtra);
    }

    public static bool isReady() {
        var isCanShow = ATRewardedVideo.Instance.hasAdReady(mPlacementId_rewardvideo_all);
        Debug.Log ("Developer isReady video...." + isCanShow);
        return isCanShow;
    }

    public static void cleanad() {
        ATRewardedVideo.Instance.cleanAd(mPlacementId_rewardvideo_all);
    }

    /// <summary>
    /// Only play start, click, reward and close take action. Load and play failures are only
    /// logged, and nothing here retries a load.
    /// </summary>
    private class ATCallbackListener :ATRewardedVideoListener {
        public void onRewardedVideoAdLoaded(string unitId) {
            Debug.Log ("激励视频加载成功");
            Debug.Log ("Developer onRewardedVideoAdLoaded------");
        }

        public void onRewardedVideoAdLoadFail(string unitId, string code, string message) {
            Debug.Log ("Developer onRewardedVideoAdLoadFail------:" + "code" + code + "--message:" + message);
        }

        public void onRewardedVideoAdPlayStart(string unitId, ATCallbackInfo callbackInfo) {
            UMMgr.UMEvent_Ads (0, 0);
            Debug.Log ("Developer onRewardedVideoAdPlayStart------");
        }

        public void onRewardedVideoAdPlayEnd(string unitId, ATCallbackInfo callbackInfo) {
            Debug.Log ("Developer onRewardedVideoAdPlayEnd------");
        }

        public void onRewardedVideoAdPlayFail(string unitId, string code, string message) {
            Debug.Log ("Developer onRewardedVideoAdPlayFail------code:" + code + "---message:" + message);
        }

        /// <summary>
        /// Runs on every close, rewarded or not. isReward is only logged, so AdMgr.RewardAdCallBack
        /// receives no sign of whether the reward was earned.
        /// </summary>
        public void onRewardedVideoAdPlayClosed(string unitId, bool isReward, ATCallbackInfo callbackInfo) {
            AdMgr.RewardAdCallBack();
            Debug.Log ("Developer onRewardedVideoAdPlayClosed------isReward:" + isReward);
        }

        public void onRewardedVideoAdPlayClicked(string unitId, ATCallbackInfo callbackInfo) {
            UMMgr.UMEvent_Ads (0, 1);
            Debug.Log ("Developer onRewardVideoAdPlayClicked------");
        }

        /// <summary>
        /// Reports event code 2 only. Calling AdMgr happens in the close callback, not here.
        /// </summary>
        public void onReward(string unitId, ATCallbackInfo callbackInfo) {
            UMMgr.UMEvent_Ads (0, 2);
            Debug.Log ("Developer onReward------");
        }
    }
}
