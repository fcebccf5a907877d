// Stand-in for the Tapsell ad network SDK: the ad, result, error, show-option and native banner
// types that the game's ad scripts pass around.
namespace TapsellSDK
{
    public class TapsellAd
    {
        public string adId;
        public string zoneId;

        public TapsellAd(string adId, string zoneId)
        {
            this.adId = adId;
            this.zoneId = zoneId;
        }
    }

    public class TapsellAdFinishedResult
    {
        public string adId;
        public string zoneId;
        public bool completed;
        public bool rewarded;

        public TapsellAdFinishedResult(string adId, string zoneId, bool completed, bool rewarded)
        {
            this.adId = adId;
            this.zoneId = zoneId;
            this.completed = completed;
            this.rewarded = rewarded;
        }
    }

    public class TapsellError
    {
        public string error;

        public TapsellError(string error)
        {
            this.error = error;
        }
    }

    public class TapsellShowOptions
    {
        public const int ROTATION_UNLOCKED = 0;
        public const int ROTATION_LOCKED_LANDSCAPE = 1;

        public bool backDisabled;
        public bool immersiveMode;
        public int rotationMode = ROTATION_UNLOCKED;
        public bool showDialog;
    }

    public class TapsellNativeBannerAd
    {
        public string adId;
        public string zoneId;
        public string title;

        public TapsellNativeBannerAd(string adId, string zoneId)
        {
            this.adId = adId;
            this.zoneId = zoneId;
            title = "Sponsored (" + zoneId + ")";
        }
    }
}
