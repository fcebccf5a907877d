/*
 * Runs a rewarded video ad in which the caller picks one of two rewards. ReqVideoAd stores the
 * choice as 2 or 3 under the PlayerPrefs key "Reward_Pluss" and requests the matching zone. The
 * availability callback keeps the ad in static fields and shows it at once. A completed, rewarded
 * view sends its ad id to the validation server, and WaitForRequest reads the stored choice back
 * to call AddLevelRiwared or CollAndTimeRiwared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using TapsellSDK;
using TapsellSimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class TapsellVideo2 : MonoBehaviour
{
    public Text state;

    public GameObject Loading;

    public LevelManager lvlManager;

    public LevelTimer timer;

    public GameplayManager GPmanager;

    public bool Reward_Plus;

    private string Timezoneid = "YOUR_TAPSELL_TIME_ZONE_ID";

    private string Reward_Plus_zoneid = "YOUR_TAPSELL_REWARD_ZONE_ID";

    /// <summary>
    /// Shared by every TapsellVideo2 instance: the availability callback sets it true together with
    /// ad, and ShowVideoAd and the expiry callback clear it.
    /// </summary>
    public static bool available;

    public static TapsellAd ad;

    public GameObject RewardAdMenu;

    private void Start()
    {
        Tapsell.initialize("YOUR_TAPSELL_APP_KEY");
        Debug.Log("Tapsell Version: " + Tapsell.getVersion());
        Tapsell.setDebugMode(false);
        Tapsell.setPermissionHandlerConfig(1);
    }

    /// <summary>
    /// Adds a third of the current level's reward, using integer division, to the "SSke" value and
    /// shows the new total: a reward of 10 for the level in "LevelID" adds 3 and shows 13.
    /// </summary>
    public void AddLevelRiwared()
    {
        RewardAdMenu.SetActive(false);
        ObscuredPrefs.SetInt("SSke", ObscuredPrefs.GetInt("SSke")+(lvlManager.levelReward[PlayerPrefs.GetInt("LevelID")] / 3));
        lvlManager.RewardValue.text = (lvlManager.levelReward[PlayerPrefs.GetInt("LevelID")] + (lvlManager.levelReward[PlayerPrefs.GetInt("LevelID")] / 3)).ToString();
    }

    /// <summary>
    /// A level failed on time gets 11 more seconds, and one failed by collision calls
    /// AdColision(0). GPmanager.RD.isKinematic is set false in every case, even when neither
    /// condition holds.
    /// </summary>
    public void CollAndTimeRiwared()
    {
        if (lvlManager.LevelFaild && lvlManager.TimeEnd)
        {
            timer.AddTimes(11f);
        }
        else if (lvlManager.LevelFaild && lvlManager.EndColision)
        {
            lvlManager.AdColision(0);
        }
        GPmanager.RD.isKinematic = false;
    }

    /// <summary>
    /// Posts {"suggestionId":...} as ASCII JSON to the validation endpoint and hands the pending
    /// request to WaitForRequest. A UnityException thrown while building the request is only
    /// logged, and no reward follows.
    /// </summary>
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
        yield return data;
        if (data.error != null)
        {
            Debug.Log("my server error is " + data.error);
            yield break;
        }
        Debug.Log("my server result is " + data.text);
        JSONNode json = JSON.Parse(data.text);
        bool valid = json != null && json["valid"].AsBool;
        Debug.Log(valid ? "Ad is valid" : "Ad is not valid");
        if (valid)
        {
            // The choice is read from PlayerPrefs, not from Reward_Plus, so it reflects the latest
            // ReqVideoAd call; any value other than 2 or 3 grants nothing.
            if (PlayerPrefs.GetInt("Reward_Pluss") == 2)
            {
                AddLevelRiwared();
            }
            else if (PlayerPrefs.GetInt("Reward_Pluss") == 3)
            {
                CollAndTimeRiwared();
            }
        }
    }

    /// <summary>
    /// true selects the level-reward zone and stores 2; false selects the time zone and stores 3,
    /// which later sends the validated reward to CollAndTimeRiwared.
    /// </summary>
    public void ReqVideoAd(bool state)
    {
        Reward_Plus = state;
        if (Reward_Plus)
        {
            PlayerPrefs.SetInt("Reward_Pluss", 2);
            requestAd(Reward_Plus_zoneid, cached: false);
        }
        else
        {
            PlayerPrefs.SetInt("Reward_Pluss", 3);
            requestAd(Timezoneid, cached: false);
        }
    }

    public void ShowVideoAd()
    {
        if (available)
        {
            Loading.SetActive(false);
            // Cleared before showing, so a repeated call cannot show the same stored ad twice.
            available = false;
            TapsellShowOptions showOptions = new TapsellShowOptions();
            showOptions.backDisabled = false;
            showOptions.immersiveMode = false;
            showOptions.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
            showOptions.showDialog = true;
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
        // Loading stays visible until one of the five callbacks runs: ad available, no ad, error,
        // no network, or expiring.
        Tapsell.requestAd(zone, cached, delegate (TapsellAd result)
        {
            Debug.Log("Action: onAdAvailable");
            Loading.SetActive(false);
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
            // An expired ad is dropped and the same zone is requested again, so the new ad is
            // shown as soon as it arrives.
            requestAd(result.zoneId, cached: false);
            Loading.SetActive(false);
        });
    }

    /// <summary>
    /// Shows txt in state for three seconds, then hides it; if calls overlap, the earlier coroutine
    /// hides the text when its own three seconds end.
    /// </summary>
    private IEnumerator StateText(string txt)
    {
        if (!state.enabled)
        {
            state.enabled = true;
        }
        state.text = txt;
        yield return new WaitForSeconds(3f);
        state.enabled = false;
    }
}
