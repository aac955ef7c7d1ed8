// Stand-in for the AnyThink SDK's native ad: a load is ready on a later frame, rendering logs the view's place, uses the load up and reports the impression on a later frame.
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public interface ATNativeAdListener {
        void onAdLoaded(string unitId);
        void onAdImpressed(string unitId, ATCallbackInfo callbackInfo);
    }

    public class ATNativeAdLoadingExtra {
        public const string kATNativeAdLoadingExtraNativeAdSizeStruct = "native_ad_size";
    }

    public class ATNativeItemProperty {
        public int x, y, width, height;

        /// <summary>
        /// Colors, text size and usesPixel are dropped here, while the SDK keeps them to style that
        /// element.
        /// </summary>
        public ATNativeItemProperty(int x, int y, int width, int height, string backgroundColor, string textColor, int textSize, bool usesPixel) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class ATNativeConfig {
        public ATNativeItemProperty parentProperty, adLogoProperty, appIconProperty, ctaButtonProperty, descProperty, mainImageProperty, titleProperty;
    }

    public class ATNativeAdView {
        public ATNativeConfig config;

        public ATNativeAdView(ATNativeConfig config) { this.config = config; }
    }

    public class ATNativeAd {
        public static readonly ATNativeAd Instance = new ATNativeAd();

        ATNativeAdListener listener;
        readonly HashSet<string> loaded = new HashSet<string>();

        public void setListener(ATNativeAdListener listener) { this.listener = listener; }

        public void loadNativeAd(string placementId, Dictionary<string, object> extra) {
            ATLater.Run(() => { loaded.Add(placementId); listener.onAdLoaded(placementId); });
        }

        public bool hasAdReady(string placementId) { return loaded.Contains(placementId); }

        public void renderAdToScene(string placementId, ATNativeAdView view) {
            if (!loaded.Remove(placementId)) {
                Debug.Log("ATNativeAd " + placementId + " not loaded");
                return;
            }
            // Only the parent's box is read here, while the SDK also places each listed element by
            // its own property.
            ATNativeItemProperty p = view.config.parentProperty;
            Debug.Log(string.Format("ATNativeAd {0} shown at {1},{2} size {3}x{4}", placementId, p.x, p.y, p.width, p.height));
            ATLater.Run(() => listener.onAdImpressed(placementId, new ATCallbackInfo()));
        }

        public void cleanAdView(string placementId, ATNativeAdView view) { Debug.Log("ATNativeAd " + placementId + " view removed"); }
    }
}
