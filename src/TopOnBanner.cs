using AnyThinkAds.Api;
using UnityEngine;

/// <summary>
/// Static wrapper around one AnyThink banner placement. A loaded banner is shown along the bottom
/// of the screen; later it is hidden and shown again rather than loaded anew.
/// </summary>
public class TopOnBanner {
    static string mPlacementId_banner_all = SDKConst.AD_BANNER;

    static ATBannerCallbackListener callbackListener;

    public static void loadBannerAd() {
        Debug.Log ("Developer load banner, unit id = " + mPlacementId_banner_all);
        // The listener is registered only on the first load.
        if (callbackListener == null) {
            callbackListener = new ATBannerCallbackListener();
            ATBannerAd.Instance.setListener(callbackListener);
        }
        ATBannerAd.Instance.loadBannerAd(mPlacementId_banner_all);
    }

    public static void reshowBannerAd() {
        NormalSingleton<UserMgr>.Instance.isBannerHide = false;
        ATBannerAd.Instance.showBannerAd(mPlacementId_banner_all);
    }

    public static void hideBannerAd() {
        ATBannerAd.Instance.hideBannerAd(mPlacementId_banner_all);
    }

    public static void removeBannerAd() {
        ATBannerAd.Instance.cleanBannerAd(mPlacementId_banner_all);
    }

    private class ATBannerCallbackListener :ATBannerAdListener {
        public void onAdLoad(string unitId) {
            Debug.Log ("Developer onAdLoad banner------:" + unitId);
            // A 750 x 117 reference strip on the bottom edge, scaled to the real width.
            float adptScale = (float)Screen.width / GameConst.DESIGN_WIDTH;
            int height = (int) (117f*adptScale);
            ATBannerAd.Instance.showBannerAd(unitId, new ATRect(0, Screen.height - height, Screen.width, height));
            NormalSingleton<UserMgr>.Instance.is_showedBanner = true;
        }
    }
}
