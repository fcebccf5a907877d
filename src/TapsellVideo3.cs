/*
 * Runs a rewarded video ad for a car repair. ReqVideoAd requests the repair zone, and the
 * availability callback stores the ad in static fields and shows it at once. A completed, rewarded
 * view sends its ad id to the validation server. Only a response whose "valid" field is true
 * closes RepairPanel and RepiarBtn and sets repairNow on GPmanager.currentcar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using TapsellSDK;
using TapsellSimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class TapsellVideo3 : MonoBehaviour
{
    public Text state;

    public GameObject Loading;

    public GameObject RepairPanel, RepiarBtn;

    public GameplayManager GPmanager;

    private string zoneid = "YOUR_TAPSELL_REPAIR_ZONE_ID";

    /// <summary>
    /// Static to TapsellVideo3, separate from the TapsellVideo2 fields of the same name;
    /// ShowVideoAd and the expiry callback clear it.
    /// </summary>
    public static bool available;

    public static TapsellAd ad;

    private void Start()
    {
        Tapsell.initialize("YOUR_TAPSELL_APP_KEY");
        Debug.Log("Tapsell Version: " + Tapsell.getVersion());
        Tapsell.setDebugMode(false);
        Tapsell.setPermissionHandlerConfig(1);
    }

    public void validateSuggestion(string suggestionId)
    {
        try
        {
            string body = "{\"suggestionId\":\"" + suggestionId + "\"}";
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            byte[] bytes = Encoding.ASCII.GetBytes(body);
            WWW data = new WWW("https://api.tapsell.ir/v2/suggestions/validate-suggestion", bytes, headers);
            StartCoroutine(WaitForRequest(data));
        }
        catch (UnityException ex)
        {
            Debug.Log(ex.Message);
        }
    }

    private IEnumerator WaitForRequest(WWW data)
    {
        Debug.Log("my start waiting...");
        // Waits for the POST to finish; on a transport error the repair is not granted.
        yield return data;
        if (data.error != null)
        {
            Debug.Log("my server error is " + data.error);
            yield break;
        }
        Debug.Log("my server result is " + data.text);
        JSONNode json = JSON.Parse(data.text);
        // A body that fails to parse counts as not valid.
        bool valid = json != null && json["valid"].AsBool;
        Debug.Log(valid ? "Ad is valid" : "Ad is not valid");
        if (valid)
        {
            RepairPanel.SetActive(false);
            RepiarBtn.SetActive(false);
            GPmanager.currentcar.repairNow = true;
        }
    }

    /// <summary>
    /// cached is passed straight to Tapsell.requestAd; the expiry callback always re-requests with
    /// cached false.
    /// </summary>
    public void ReqVideoAd(bool cached)
    {
        requestAd(zoneid, cached);
    }

    public void ShowVideoAd()
    {
        if (available)
        {
            Loading.SetActive(false);
            // Cleared before showing, so this method shows the stored ad at most once.
            available = false;
            TapsellShowOptions showOptions = new TapsellShowOptions();
            showOptions.backDisabled = false;
            showOptions.immersiveMode = false;
            showOptions.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
            showOptions.showDialog = true;
            // Replaces any earlier reward listener; only views that are both completed and
            // rewarded go on to validation.
            Tapsell.setRewardListener(delegate (TapsellAdFinishedResult result)
            {
                Debug.Log("onFinished, adId:" + result.adId + ", zoneId:" + result.zoneId + ", completed:" + result.completed + ", rewarded:" + result.rewarded);
                if (result.completed && result.rewarded)
                {
                    validateSuggestion(result.adId);
                    Loading.SetActive(false);
                }
            });
            Tapsell.showAd(ad, showOptions);
        }
    }

    private void requestAd(string zone, bool cached)
    {
        Loading.SetActive(true);
        Tapsell.requestAd(zone, cached, delegate (TapsellAd result)
        {
            Debug.Log("Action: onAdAvailable");
            // Loading is not hidden here; ShowVideoAd hides it, because available was just set
            // true.
            available = true;
            ad = result;
            ShowVideoAd();
        }, delegate
        {
            Debug.Log("No Ad Available");
            Loading.SetActive(false);
        }, delegate (TapsellError error)
        {
            Debug.Log(error.error);
            Loading.SetActive(false);
        }, delegate (string zoneId)
        {
            Debug.Log("No Network: " + zoneId);
            StartCoroutine(StateText("!ﺪﯿﻨﮐ ﮏﭼ ﺍﺭ ﺩﻮﺧ ﺖﻧﺮﺘﻨﯾﺍ ﺎﻔﻄﻟ"));
            Loading.SetActive(false);
        }, delegate (TapsellAd result)
        {
            Debug.Log("Expiring");
            available = false;
            ad = null;
            // An expired ad is dropped and the same zone is requested again.
            requestAd(result.zoneId, cached: false);
            Loading.SetActive(false);
        });
    }

    /// <summary>
    /// Shows txt in state for three seconds, then hides it.
    /// </summary>
    private IEnumerator StateText(string txt)
    {
        state.enabled = true;
        state.text = txt;
        yield return new WaitForSeconds(3f);
        state.enabled = false;
    }
}
