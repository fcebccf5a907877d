// Stand-in for the Tapsell ad network SDK: requests answer at once in process, a shown ad ends on
// the next frame and rewards its first showing, and the validation address is served locally.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace TapsellSDK
{
    public static class Tapsell
    {
        /// <summary>
        /// Test-only: what the next request (ad or native banner) answers instead of an ad; the
        /// request consumes it and sets it back to Ad. An empty zone still gets an error for
        /// Expiring, and a banner, having no expiring answer, gets no-ad for it.
        /// </summary>
        public enum Answer { Ad, NoAd, NoNetwork, Expiring, Error }

        /// <summary>
        /// Test-only switch; the game never sets it.
        /// </summary>
        public static Answer nextAnswer = Answer.Ad;

        private const string ValidateUrl = "https://api.tapsell.ir/v2/suggestions/validate-suggestion";

        private static string appKey;
        private static bool debug;
        private static int permissionHandlerConfig;
        private static int lastId;
        private static Action<TapsellAdFinishedResult> rewardListener;
        private static readonly HashSet<string> shownAds = new HashSet<string>();
        private static readonly HashSet<string> finishedAds = new HashSet<string>();
        private static readonly HashSet<string> validatedAds = new HashSet<string>();

        static Tapsell()
        {
            WWW.Serve(ValidateUrl, Validate);
        }

        public static void initialize(string key)
        {
            appKey = key;
            Log("initialized with key " + appKey);
        }

        public static string getVersion()
        {
            return "4.0.0-standin";
        }

        public static void setDebugMode(bool debugMode)
        {
            debug = debugMode;
        }

        public static void setPermissionHandlerConfig(int config)
        {
            permissionHandlerConfig = config;
            Log("permission handler config " + permissionHandlerConfig);
        }

        public static void setRewardListener(Action<TapsellAdFinishedResult> listener)
        {
            rewardListener = listener;
        }

        public static void requestAd(string zoneId, bool cached, Action<TapsellAd> onAdAvailable,
            Action<string> onNoAdAvailable, Action<TapsellError> onError, Action<string> onNoNetwork,
            Action<TapsellAd> onExpiring)
        {
            Answer answer = TakeAnswer();
            Log("requestAd zone " + zoneId + (cached ? " (cached)" : "") + ": " + answer);
            if (answer == Answer.NoAd)
                onNoAdAvailable(zoneId);
            else if (answer == Answer.NoNetwork)
                onNoNetwork(zoneId);
            else if (answer == Answer.Error || string.IsNullOrEmpty(zoneId))
                onError(new TapsellError(answer == Answer.Error ? "Server error" : "Invalid zone id"));
            else if (answer == Answer.Expiring)
                onExpiring(new TapsellAd(NewId(), zoneId));
            else
                onAdAvailable(new TapsellAd(NewId(), zoneId));
        }

        public static void requestNativeBannerAd(MonoBehaviour owner, string zoneId,
            Action<TapsellNativeBannerAd> onAdAvailable, Action<string> onNoAdAvailable,
            Action<TapsellError> onError, Action<string> onNoNetwork)
        {
            Answer answer = TakeAnswer();
            Log("requestNativeBannerAd zone " + zoneId + " for " + owner.name + ": " + answer);
            if (answer == Answer.NoAd || answer == Answer.Expiring)
                onNoAdAvailable(zoneId);
            else if (answer == Answer.NoNetwork)
                onNoNetwork(zoneId);
            else if (answer == Answer.Error || string.IsNullOrEmpty(zoneId))
                onError(new TapsellError(answer == Answer.Error ? "Server error" : "Invalid zone id"));
            else
                onAdAvailable(new TapsellNativeBannerAd(NewId(), zoneId));
        }

        /// <summary>
        /// The ad plays until the next frame; then the listener in place at that time gets the
        /// result, completed and rewarded only for the ad's first showing.
        /// </summary>
        public static void showAd(TapsellAd ad, TapsellShowOptions options)
        {
            bool first = shownAds.Add(ad.adId);
            Debug.Log("Tapsell: playing ad " + ad.adId + " (rotation " + options.rotationMode
                + (options.backDisabled ? ", back disabled" : "") + ")");
            PlayerLoop.NextFrame(() =>
            {
                if (first)
                    finishedAds.Add(ad.adId);
                if (rewardListener != null)
                    rewardListener(new TapsellAdFinishedResult(ad.adId, ad.zoneId, first, first));
            });
        }

        private static Answer TakeAnswer()
        {
            Answer answer = nextAnswer;
            nextAnswer = Answer.Ad;
            return answer;
        }

        private static string NewId()
        {
            lastId++;
            return "ad-" + lastId;
        }

        private static void Log(string line)
        {
            if (debug)
                Debug.Log("Tapsell: " + line);
        }

        /// <summary>
        /// Valid once for an ad that was shown to the end; a second validation is refused.
        /// </summary>
        private static string Validate(byte[] body)
        {
            string id = null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(Encoding.UTF8.GetString(body ?? new byte[0])))
                {
                    JsonElement value;
                    if (doc.RootElement.ValueKind == JsonValueKind.Object
                        && doc.RootElement.TryGetProperty("suggestionId", out value)
                        && value.ValueKind == JsonValueKind.String)
                        id = value.GetString();
                }
            }
            catch (JsonException)
            {
            }
            bool valid = id != null && finishedAds.Contains(id) && validatedAds.Add(id);
            return valid ? "{\"valid\":true}" : "{\"valid\":false}";
        }
    }
}
