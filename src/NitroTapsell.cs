/*
 * Runs the rewarded-ad buttons with Tapsell. Start initializes the SDK and shows only the request
 * button. RequestAd keeps the returned ad and swaps to the show button. ShowAd registers a reward
 * listener and then displays the ad. A completed, rewarded view sets FuelReward to 3, which the
 * ShowAd component polls to refill fuel.
 */
using System;
using UnityEngine;
using TapsellSDK;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives the rewarded-video flow: request an ad, show it, and reset the buttons and hand the fuel
/// reward to ShowAd when the reward arrives.
/// </summary>
public class NitroTapsell : MonoBehaviour {
    public Text state;
    public GameObject Loading;
    public GameObject TapsellDialog;
    public GameObject ReqAd;
    public GameObject ShowAD;

    public Menumanager menumanager;
    /// <summary>
    /// Set only by onAdAvailable; ShowAd does nothing while it is null.
    /// </summary>
    private TapsellAd ad;
    private string zoneid = "YOUR_TAPSELL_ZONE_ID";
    void Start()
    {
        ReqAd.SetActive(true);
        ShowAD.SetActive(false);
        // set the tapsell key
        Tapsell.initialize("YOUR_TAPSELL_APP_KEY");
        Tapsell.setDebugMode(false);
    }

    public void RequestAd()
    {
        Loading.SetActive(true);

        // Every callback hides the loading indicator, and all but onAdAvailable restore the
        // request button and hide the show button.
        Tapsell.requestAd(zoneid, true,
        // onAdAvailable
        result =>
        {
            Debug.Log("Action: onAdAvailable");
            state.text = ".ﺪﯿﻧﺰﺑ ﺍﺭ ﻎﯿﻠﺒﺗ ﻥﺪﯾﺩ ،ﺪﺷ ﻩﺩﺎﻣﺁ ﻎﯿﻠﺒﺗ";
            ReqAd.SetActive(false);
            ShowAD.SetActive(true);
            Loading.SetActive(false);
            ad = result;
        },
        // onNoAdAvailable
         zoneId =>
         {
             Debug.Log("No Ad Available");
             ReqAd.SetActive(true);
             ShowAD.SetActive(false);
             Loading.SetActive(false);
            state.text = "!ﺩﺭﺍﺪﻧ ﺩﻮﺟﻭ ﻎﯿﻠﺒﺗ" ;
        },
        // onError
        error =>
        {
            // Unlike the other failure callbacks, this one leaves the status text unchanged.
            Debug.Log(error.error);
            ReqAd.SetActive(true);
            ShowAD.SetActive(false);
            Loading.SetActive(false);
        },
        // onNoNetwork
        zoneId =>
        {
            Debug.Log("No Network: " + zoneId);
            state.text = "!ﺪﯿﻨﮐ ﮏﭼ ﺍﺭ ﺩﻮﺧ ﺖﻧﺮﺘﻨﯾﺍ ﺎﻔﻄﻟ";
            Loading.SetActive(false);
            ReqAd.SetActive(true);
            ShowAD.SetActive(false);
        },

        // onExpiring
        result =>
        {
            Debug.Log("Expiring");
            state.text = "!ﺖﺳﺍ ﻩﺪﺷ ﯽﻀﻘﻨﻣ ﻎﯿﻠﺒﺗ";
            Loading.SetActive(false);
            ReqAd.SetActive(true);
            ShowAD.SetActive(false);
        });
    }
    public void ShowAd()
    {
        if (ad != null)
        {
            Loading.SetActive(false);
            var showOptions = new TapsellShowOptions();
            showOptions.backDisabled = true;
            showOptions.immersiveMode = true;
            showOptions.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
            showOptions.showDialog = true;
            // set reward listener
            Tapsell.setRewardListener(result =>
            {
                Debug.Log("onFinished, adId:" + result.adId + ", zoneId:" + result.zoneId + ", completed:" + result.completed + ", rewarded:" + result.rewarded);
                // if ad was skipped, you should not give reward
                if (result.completed && result.rewarded)
                {
                    state.text = "ﺪﺷ ﺖﻓﺎﯾﺭﺩ ﻩﺰﯾﺎﺟ";
                    ReqAd.SetActive(true);
                    ShowAD.SetActive(false);
                    Loading.SetActive(false);
                    TapsellDialog.SetActive(false);
                    // This assignment replaces the text set a few lines above in the same
                    // callback, so only this one is seen.
                    state.text = "ﺵﺯﺍﺩﺮﭘ ﻝﺎﺣ ﺭﺩ";
                    // Value 3 is what ShowAd's Update looks for; it sets the key back to 2 after
                    // refilling.
                    PlayerPrefs.SetInt("FuelReward", 3);
                }
            });
            // The listener was registered just before this call, so the result of this showing is
            // delivered to it.
            Tapsell.showAd(ad, showOptions);
            // The buttons reset as soon as the ad is launched, before any reward arrives, and ad
            // is left set.
            ReqAd.SetActive(true);
            ShowAD.SetActive(false);
        }
    }
}
