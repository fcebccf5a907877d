/*
 * Requests and caches Tapsell ads for five configured zones plus a native banner for a sixth zone,
 * and tracks per-zone readiness flags that callers query before showing anything. Start asks for
 * the native banner, then Refresh asks for each regular zone whose flag is not true; SDK callbacks
 * fill the ad dictionaries and flip the flags. ShowAd plays a cached ad and, once the reward
 * result arrives, clears that zone's flag, notifies the caller and calls Refresh again. All static
 * helpers go through the instance set in Awake, so they must not run before it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TapsellSDK;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; each static method dereferences it, so a call before Awake throws
    /// NullReferenceException, and a later AdManager replaces the earlier one.
    /// </summary>
    public static AdManager instance { get; private set; }
    private void Awake()
    {
        instance = this;
    }
    public string freeCoinZoneId;
    public string trainingModeZoneId;
    public string buyZoneId;
    public string keyboardZoneId;
    public string uploadZoneId;
    public string tvZoneId;
    
    /// <summary>
    /// The ad object stays cached after its flag turns false, so the two dictionaries can disagree.
    /// </summary>
    Dictionary<string, TapsellNativeBannerAd> tapsellNativeBannerAdDic = new Dictionary<string, TapsellNativeBannerAd>();
    Dictionary<string, bool> onReadyNativeAdDic = new Dictionary<string, bool>();
    
    Dictionary<string, TapsellAd> tapsellAdDic = new Dictionary<string, TapsellAd>();
    Dictionary<string, bool> onReadyAdDic = new Dictionary<string, bool>();
    
    
    void Start()
    {
        // The banner zone is requested only here, not in Refresh.
        if (!IsNativeBannerAdReady(tvZoneId))
            ReadyNativeTapsellAd(tvZoneId);
        Refresh();
    }
    /// <summary>
    /// A zone with no flag entry counts as not ready, so on the first call all five zones are
    /// requested.
    /// </summary>
    public void Refresh()
    {
        if (!IsReady(freeCoinZoneId))
            ReadyTapsellAd(freeCoinZoneId);
        if (!IsReady(trainingModeZoneId))
            ReadyTapsellAd(trainingModeZoneId);
        if (!IsReady(buyZoneId))
            ReadyTapsellAd(buyZoneId);
        if (!IsReady(keyboardZoneId))
            ReadyTapsellAd(keyboardZoneId);
        if (!IsReady(uploadZoneId))
            ReadyTapsellAd(uploadZoneId);
    }
    /// <summary>
    /// Only the available and no-ad callbacks can add a flag entry; error, no-network and expiring
    /// only lower an existing one, so a zone that never answered stays absent and reads as not
    /// ready.
    /// </summary>
    void ReadyTapsellAd(string strZoneId)
    {
        try { 
            Tapsell.requestAd(strZoneId, true,
            (TapsellAd result) =>
            {
                Debug.Log("Action: onAdAvailable");
                if (tapsellAdDic.ContainsKey(strZoneId))
                    tapsellAdDic[strZoneId] = result;
                else
                    tapsellAdDic.Add(strZoneId, result);
                
                if (onReadyAdDic.ContainsKey(strZoneId))
                    onReadyAdDic[strZoneId] = true;
                else
                    onReadyAdDic.Add(strZoneId, true);
            },
            (string zoneId) =>
            {
                // This callback keys on the zone id the SDK passes back, while the others use the
                // captured strZoneId.
                Debug.Log("No Ad Available");
                if(onReadyAdDic.ContainsKey(zoneId))
                    onReadyAdDic[zoneId] = false;
                else
                    onReadyAdDic.Add(zoneId, false);
            },
            (TapsellError error) =>
            {
                Debug.Log(error.error);
                if(onReadyAdDic.ContainsKey(strZoneId))
                    onReadyAdDic[strZoneId] = false;
            },
            (string zoneId) =>
            {
                Debug.Log("No Network");
                if (onReadyAdDic.ContainsKey(strZoneId))
                    onReadyAdDic[strZoneId] = false;
            },
            (TapsellAd result) =>
            {
                Debug.Log("Expiring");
                if (onReadyAdDic.ContainsKey(strZoneId))
                    onReadyAdDic[strZoneId] = false;
            });
        }
        catch { }
    }
    /// <summary>
    /// Same bookkeeping as ReadyTapsellAd against the native dictionaries, without an expiring
    /// callback.
    /// </summary>
    void ReadyNativeTapsellAd(string strZoneId)
    {
        try
        {
            Tapsell.requestNativeBannerAd(this, strZoneId,
            (TapsellNativeBannerAd result) =>
            {
                Debug.Log("Action: onAdAvailable");
                if (tapsellNativeBannerAdDic.ContainsKey(strZoneId))
                    tapsellNativeBannerAdDic[strZoneId] = result;
                else
                    tapsellNativeBannerAdDic.Add(strZoneId, result);

                if (onReadyNativeAdDic.ContainsKey(strZoneId))
                    onReadyNativeAdDic[strZoneId] = true;
                else
                    onReadyNativeAdDic.Add(strZoneId, true);
            },
            (string zoneId) =>
            {
                Debug.Log("No Ad Available");
                if (onReadyNativeAdDic.ContainsKey(zoneId))
                    onReadyNativeAdDic[zoneId] = false;
                else
                    onReadyNativeAdDic.Add(zoneId, false);
            },
            (TapsellError error) =>
            {
                Debug.Log(error.error);
                if (onReadyNativeAdDic.ContainsKey(strZoneId))
                    onReadyNativeAdDic[strZoneId] = false;
            },
            (string zoneId) =>
            {
                Debug.Log("No Network");
                if (onReadyNativeAdDic.ContainsKey(strZoneId))
                    onReadyNativeAdDic[strZoneId] = false;
            });
        }
        catch { }
    }
    public static void ShowAd(string zoneId, System.Action<TapsellAdFinishedResult> onSucess, bool backDisabled = true)
    {
        TapsellAd ad;
        // Looks up the cached ad, not the flag, so a zone whose flag is false can still show its
        // last delivered ad; with no cached ad nothing happens.
        if (instance.tapsellAdDic.TryGetValue(zoneId, out ad))
        {
            TapsellShowOptions showOptions = new TapsellShowOptions();
            showOptions.backDisabled = backDisabled;
            showOptions.immersiveMode = false;
            showOptions.rotationMode = TapsellShowOptions.ROTATION_UNLOCKED;
            showOptions.showDialog = true;
            Tapsell.showAd(ad, showOptions);

            // The reward listener is registered after every show and is not tied to one zone; each
            // call replaces the previous listener with one bound to this zoneId and onSucess.
            TapsellSDK.Tapsell.setRewardListener((TapsellAdFinishedResult x) =>
            {
                if (instance.onReadyAdDic.ContainsKey(zoneId))
                    instance.onReadyAdDic[zoneId] = false;
                onSucess.Invoke(x);
                // Re-requests the zone just cleared, along with any other zone not ready.
                instance.Refresh();
            });
        }
    }
    public static TapsellNativeBannerAd GetNativeBanner(string zoneId)
    {
        // Returns the cached banner regardless of readiness, or null if none was ever delivered.
        if (instance.tapsellNativeBannerAdDic.ContainsKey(zoneId))
            return instance.tapsellNativeBannerAdDic[zoneId];
        return null;
    }
    public static void RemoveNativeBanner(string zoneId)
    {
        // Only lowers the flag; the banner object stays cached and GetNativeBanner still returns
        // it.
        if (instance.onReadyNativeAdDic.ContainsKey(zoneId))
            instance.onReadyNativeAdDic[zoneId] = false;    
    }
    
    public static bool IsReady(string zoneId)
    {
        return (instance.onReadyAdDic.ContainsKey(zoneId) && instance.onReadyAdDic[zoneId]);
    }
    public static bool IsNativeBannerAdReady(string zoneId)
    {
        return (instance.onReadyNativeAdDic.ContainsKey(zoneId) && instance.onReadyNativeAdDic[zoneId]);
    }
}
