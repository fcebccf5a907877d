/*
 * Drives a rewarded video ad flow that unlocks the sporti item. Start shows only the request
 * button and initializes Tapsell. RequestAd fetches an ad for the zone and, through its callbacks,
 * swaps between the request and show buttons, hides the loading indicator and sets a status
 * message. ShowAd plays the stored ad, and when the reward listener reports a completed, rewarded
 * view, it closes the dialog and calls sporti.unlockk to persist the unlock.
 */
using UnityEngine;
using TapsellSDK;
using UnityEngine.UI;

public class TapsellUpgradeUnlock : MonoBehaviour
{
    public Text state;
    public GameObject Loading;
    public GameObject TapsellDialog;
    public GameObject ReqAd;
    public GameObject ShowAD;
    public unlocksporti sporti;
    /// <summary>
    /// Set only by the availability callback in RequestAd, and ShowAd does nothing while it is
    /// null.
    /// </summary>
    private TapsellAd ad = null;

    private string zoneid = "YOUR_TAPSELL_ZONE_ID";

    // Use this for initialization

    void Start()
    {
        ReqAd.SetActive(true);
        ShowAD.SetActive(false);

        Tapsell.initialize("YOUR_TAPSELL_APP_KEY");

        Tapsell.setDebugMode(false);
    }

    public void RequestAd()
    {
        Loading.SetActive(true);
        // The five delegates run for, in order, an available ad, no ad, an error, no network and
        // an expiring ad. Every one except the first returns the UI to the request button.
        Tapsell.requestAd(zoneid, true, delegate(TapsellAd result)
        {
            Debug.Log("Action: onAdAvailable");
            state.text = ".ﺪﯿﻧﺰﺑ ﺍﺭ ﻎﯿﻠﺒﺗ ﻥﺪﯾﺩ ،ﺪﺷ ﻩﺩﺎﻣﺁ ﻎﯿﻠﺒﺗ";
            ReqAd.SetActive(false);
            ShowAD.SetActive(true);
            Loading.SetActive(false);
            ad = result;
        }, delegate (string zoneId)
        {
            Debug.Log("No Ad Available");
            ReqAd.SetActive(true);
            ShowAD.SetActive(false);
            Loading.SetActive(false);
            state.text = "!ﺩﺭﺍﺪﻧ ﺩﻮﺟﻭ ﻎﯿﻠﺒﺗ";
        }, delegate (TapsellError error)
        {
            Debug.Log(error.error);
            ReqAd.SetActive(true);
            ShowAD.SetActive(false);
            Loading.SetActive(false);
        }, delegate (string zoneId)
        {
            Debug.Log("No Network: " + zoneId);
            state.text = "!ﺪﯿﻨﮐ ﮏﭼ ﺍﺭ ﺩﻮﺧ ﺖﻧﺮﺘﻨﯾﺍ ﺎﻔﻄﻟ";
            Loading.SetActive(false);
            ReqAd.SetActive(true);
            ShowAD.SetActive(false);
        }, delegate (TapsellAd result)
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
            TapsellShowOptions showOptions = new TapsellShowOptions();
            showOptions.backDisabled = true;
            showOptions.immersiveMode = true;
            showOptions.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
            showOptions.showDialog = true;
            // Registered before showAd is called. Only a view that is both completed and rewarded
            // grants the unlock.
            Tapsell.setRewardListener(delegate (TapsellAdFinishedResult result)
            {
                Debug.Log("onFinished, adId:" + result.adId + ", zoneId:" + result.zoneId + ", completed:" +
                          result.completed + ", rewarded:" + result.rewarded);

                if (result.completed && result.rewarded)
                {
                    state.text = "ﺪﺷ ﺖﻓﺎﯾﺭﺩ ﻩﺰﯾﺎﺟ";
                    ReqAd.SetActive(true);
                    ShowAD.SetActive(false);
                    Loading.SetActive(false);

                    TapsellDialog.SetActive(false);
                    state.text = "ﺵﺯﺍﺩﺮﭘ ﻝﺎﺣ ﺭﺩ";
                    sporti.unlockk();
                }
            });
            Tapsell.showAd(ad, showOptions);
            // The buttons go back to the request state as soon as the ad is shown, without waiting
            // for the reward result.
            ReqAd.SetActive(true);
            ShowAD.SetActive(false);
        }
    }

}
