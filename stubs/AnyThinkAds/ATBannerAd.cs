// Stand-in for the AnyThink SDK's banner: a load is ready on a later frame; show, hide and removal are logged, not drawn.
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public interface ATBannerAdListener {
        void onAdLoad(string unitId);
    }

    public interface ATNativeBannerAdListener {
    }

    public class ATBannerAd {
        public static readonly ATBannerAd Instance = new ATBannerAd();

        ATBannerAdListener listener;
        readonly HashSet<string> loaded = new HashSet<string>();

        public void setListener(ATBannerAdListener listener) { this.listener = listener; }

        public void loadBannerAd(string placementId) {
            // Unlike the AnyThink SDK, where a load can fail and report an error, this stub's load
            // always succeeds.
            ATLater.Run(() => { loaded.Add(placementId); listener.onAdLoad(placementId); });
        }

        public void showBannerAd(string placementId, ATRect rect) {
            Debug.Log("ATBannerAd " + placementId + (loaded.Contains(placementId) ? string.Format(" shown at {0},{1} size {2}x{3}", rect.x, rect.y, rect.width, rect.height) : " not loaded"));
        }

        public void showBannerAd(string placementId) {
            Debug.Log("ATBannerAd " + placementId + (loaded.Contains(placementId) ? " shown again" : " not loaded"));
        }

        public void hideBannerAd(string placementId) { Debug.Log("ATBannerAd " + placementId + " hidden"); }

        public void cleanBannerAd(string placementId) {
            loaded.Remove(placementId);
            Debug.Log("ATBannerAd " + placementId + " removed");
        }
    }
}
