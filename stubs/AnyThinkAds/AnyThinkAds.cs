// Stand-in for the AnyThink ad SDK's shared types: callbacks on a later frame, SDK settings, sizes, MiniJSON and the demo's ATManager.
using System;
using System.Collections.Generic;
using AnyThinkAds.Api;
using Newtonsoft.Json;
using UnityEngine;

namespace AnyThinkAds.Api
{
    /// <summary>
    /// Hidden object whose Update runs the SDK's queued callbacks on a frame after the one that queued them.
    /// </summary>
    class ATLater : MonoBehaviour {
        static ATLater runner;
        readonly List<KeyValuePair<float, Action>> queue = new List<KeyValuePair<float, Action>>();

        public static void Run(Action action) {
            if (runner == null) {
                GameObject go = new GameObject("AnyThinkAds");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<ATLater>();
            }
            runner.queue.Add(new KeyValuePair<float, Action>(Time.time, action));
        }

        void Update() {
            float now = Time.time;
            List<KeyValuePair<float, Action>> due = queue.FindAll(e => e.Key < now);
            queue.RemoveAll(e => e.Key < now);
            foreach (KeyValuePair<float, Action> e in due) e.Value();
        }
    }

    public class ATSDKAPI {
        public static void setCustomDataForPlacementID(Dictionary<string, string> customData, string placementId) {
            // Only logged here, while the SDK attaches the data to that placement.
            Debug.Log("ATSDKAPI custom data for " + placementId + ": " + JsonConvert.SerializeObject(customData));
        }
    }

    public class ATCallbackInfo {
    }

    public struct ATSize {
        public int width, height;

        public ATSize(int width, int height, bool usesPixel = false) {
            this.width = width;
            this.height = height;
        }
    }

    public class ATRect {
        public int x, y, width, height;

        public ATRect(int x, int y, int width, int height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}

namespace AnyThinkAds.Demo
{
    public class ATManager {
        public static ATNativeAdView anyThinkNativeAdView;
    }
}

namespace AnyThinkAds.ThirdParty.MiniJSON
{
    public static class Json {
        public static string Serialize(object obj) { return JsonConvert.SerializeObject(obj); }

        /// <summary>
        /// Gives Json.NET's JObject, JArray or plain values, where MiniJSON gives
        /// Dictionary&lt;string, object&gt; and List&lt;object&gt;.
        /// </summary>
        public static object Deserialize(string json) { return JsonConvert.DeserializeObject(json); }
    }
}
