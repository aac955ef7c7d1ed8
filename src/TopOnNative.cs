/*
 * Loads and displays a native ad through the AnyThink SDK for one placement taken from
 * SDKConst.AD_NATIVE. loadNative registers a shared callback listener on first use and requests an
 * ad sized to the screen. showNative lays out the ad's parts in screen pixels, stores the view in
 * ATManager.anyThinkNativeAdView and renders it, and cleanView removes that stored view. Every
 * impression starts a new load, so another ad is requested after each display. isAdReady lets
 * callers check availability before calling showNative.
 */
using System.Collections.Generic;
using AnyThinkAds.Api;
using AnyThinkAds.Demo;
using UnityEngine;

public class TopOnNative {
    /// <summary>
    /// The one placement used by the load, show, clean and readiness calls.
    /// </summary>
    static string mPlacementId_native_all = SDKConst.AD_NATIVE;

    /// <summary>
    /// Created once and kept afterward, so the listener is registered with the SDK only on the
    /// first loadNative.
    /// </summary>
    static ATNativeCallbackListener callbackListener;

    public static void loadNative() {
        Debug.Log ("Developer load native, unit id = " + mPlacementId_native_all);
        if (callbackListener == null) {
            callbackListener = new ATNativeCallbackListener();
            ATNativeAd.Instance.setListener(callbackListener);
        }

        // Every size here is a design-space value scaled by screen width over
        // GameConst.DESIGN_WIDTH. The float cast keeps the division from truncating.
        float adptScale = (float)Screen.width / GameConst.DESIGN_WIDTH;
        // Values are scaled, then truncated to whole pixels. For example, a scale of 1.44 gives
        // width 936 and height (int)1033.5 = 1033.
        int width = (int) (650f*adptScale);
        int height = (int) (717.7083333f*adptScale);
        Dictionary<string, object> localExtraDic = new Dictionary<string, object>();
        ATSize mSize = new ATSize(width, height, false);
        mSize = new ATSize(width, height);
        // The requested size reaches the SDK through the load extras, under the native ad size
        // key.
        localExtraDic.Add(ATNativeAdLoadingExtra.kATNativeAdLoadingExtraNativeAdSizeStruct, mSize);
        ATNativeAd.Instance.loadNativeAd(mPlacementId_native_all, localExtraDic);
    }

    /// <summary>
    /// Packs a color into one int as red, green, blue and alpha from the high byte down, with each
    /// 0..1 channel rounded to 0..255. Opaque white sets every bit, which is -1 as a signed int.
    /// Any red of 128 or more makes the result negative.
    /// </summary>
    public static int ColorToInt(Color c)
    {
        int retVal = 0;
        retVal |= Mathf.RoundToInt(c.r * 255f) << 24;
        retVal |= Mathf.RoundToInt(c.g * 255f) << 16;
        retVal |= Mathf.RoundToInt(c.b * 255f) << 8;
        retVal |= Mathf.RoundToInt(c.a * 255f);
        return retVal;
    }

    public static void showNative(int placeIndex) {
        Debug.Log ("Developer show native....");
        ATNativeConfig atNativeConfig = new ATNativeConfig();
        string atNativeBackgroundColor = "#00000000";
        string atNativeTitleColor = "#000000";
        float adptScale = (float)Screen.width / GameConst.DESIGN_WIDTH;
        // Screen.height / 2 is integer division done before the scaled offset is added. Placement
        // 1 uses an offset of 182 design units instead of 84.
        int top = (int) (Screen.height / 2 + 84f*adptScale);
        if (placeIndex == 1) {
            top = (int) (Screen.height / 2 + 182f*adptScale);
        }
        // 为原生广告父元素
        int left = (int) (50f*adptScale);
        int width = (int) (650f*adptScale);
        int height = (int) (717.7083333f*adptScale);
        int textSize = 14;
        // The parent box starts 50 units from the left and is 650 by about 717.7 units, the same
        // size that loadNative requests.
        atNativeConfig.parentProperty = new ATNativeItemProperty(left, top, width, height, atNativeBackgroundColor, atNativeTitleColor, textSize, true);

        // 广告标记
        left = (int) (400f*adptScale);
        top = (int)(372f*adptScale);
        width = (int)(40f*adptScale);
        height = (int)(40f*adptScale);
        textSize = 12;
        atNativeConfig.adLogoProperty = new ATNativeItemProperty(left, top, width, height, atNativeBackgroundColor, atNativeTitleColor, textSize, true);

        // icon图标
        left = (int)(0f*adptScale);
        top = (int)(0f*adptScale);
        width = (int)(0f*adptScale);
        height = (int)(0f*adptScale);
        textSize = 14;
        atNativeConfig.appIconProperty = new ATNativeItemProperty(left, top, width, height, atNativeBackgroundColor, atNativeTitleColor, textSize, true);

        // 行动按钮
        left = (int)(0f*adptScale);
        top = (int)(0f*adptScale);
        width = (int)(0f*adptScale);
        height = (int)(0f*adptScale);
        textSize = 12;
        atNativeConfig.ctaButtonProperty = new ATNativeItemProperty(left, top, width, height, "#0389E0", "#ffffff", textSize, true);
        // 描述信息
        left = (int)(20f*adptScale);
        top = (int)(22f*adptScale);
        width = (int)(560f*adptScale);
        height = (int)(40f*adptScale);
        textSize = 14;
        atNativeConfig.descProperty = new ATNativeItemProperty(left, top, width, height, atNativeBackgroundColor, "#777777", textSize, true);
        // 图片
        left = (int)(0f*adptScale);
        // The main image box is 600 by 337.5 design units, a 16:9 ratio.
        top = (int)(71f*adptScale);
        width = (int)(600f*adptScale);
        height = (int)(337.5f*adptScale);
        textSize = 17;
        atNativeConfig.mainImageProperty = new ATNativeItemProperty(left, top, width, height, atNativeBackgroundColor, atNativeTitleColor, textSize, true);
        // 标题
        left = (int)(0f*adptScale);
        top = (int)(0f*adptScale);
        width = (int)(0f*adptScale);
        height = (int)(0f*adptScale);
        textSize = 14;
        atNativeConfig.titleProperty = new ATNativeItemProperty(left, top, width, height, atNativeBackgroundColor, "#777777", textSize, true);

        var atNativeAdView = new ATNativeAdView(atNativeConfig);
        // Stored globally so that cleanView can later pass this same view back to the SDK.
        ATManager.anyThinkNativeAdView = atNativeAdView;
        Debug.Log ("Developer renderAdToScene--->");
        ATNativeAd.Instance.renderAdToScene(mPlacementId_native_all, atNativeAdView);
    }

    public static void cleanView() {
        Debug.Log ("Developer cleanView native....");
        // Uses the view that showNative last stored in ATManager.anyThinkNativeAdView.
        ATNativeAd.Instance.cleanAdView(mPlacementId_native_all, ATManager.anyThinkNativeAdView);
    }

    public static bool isAdReady() {
        var isCanShow = ATNativeAd.Instance.hasAdReady(mPlacementId_native_all);
        Debug.Log ("Developer isAdReady native....:" + isCanShow);
        return isCanShow;
    }

    /// <summary>
    /// Logs each SDK callback. Only onAdImpressed takes action, by requesting the next ad.
    /// </summary>
    private class ATNativeCallbackListener :ATNativeAdListener {
        private int loadCount;

        public void onAdLoaded(string unitId) {
            Debug.Log ("Developer onAdLoaded------:" + unitId);
        }

        public void onAdLoadFail(string unitId, string code, string message) {
            Debug.Log ("Developer onAdLoadFail------:" + unitId + "--code:" + code + "--msg:" + message);
        }

        public void onAdVideoStart(string unitId) {
            Debug.Log ("Developer onAdVideoStart------:" + unitId);
        }

        public void onAdVideoEnd(string unitId) {
            Debug.Log ("Developer onAdVideoEnd------:" + unitId);
        }

        public void onAdVideoProgress(string unitId, int progress) {
            Debug.Log ("Developer onAdVideoProgress------:" + unitId);
        }

        public void onAdImpressed(string unitId, ATCallbackInfo callbackInfo) {
            Debug.Log ("Developer onAdImpressed------:" + unitId);
            // Reloads right after display, so another ad can be ready for the next showNative.
            loadNative ();
        }

        public void onAdClicked(string unitId, ATCallbackInfo callbackInfo) {
            Debug.Log ("Developer onAdClicked------:" + unitId);
        }

        public void onAdCloseButtonClicked(string unitId, ATCallbackInfo callbackInfo) {
            Debug.Log ("Developer onAdCloseButtonClicked------:" + unitId);
        }
    }
}
