using TapsellSDK;
using UnityEngine;
using UnityEngine.UI;

public class TapsellNative2 : MonoBehaviour
{
    public GameObject panel;

    public Text title;

    private string zoneid = "YOUR_TAPSELL_NATIVE_ZONE_ID";

    /// <summary>
    /// The panel is hidden first and shown only when a banner arrives, so no ad, an error or no
    /// network leaves it hidden.
    /// </summary>
    public void NativeLoad()
    {
        panel.SetActive(false);
        Tapsell.requestNativeBannerAd(this, zoneid, delegate (TapsellNativeBannerAd result)
        {
            title.text = result.title;
            panel.SetActive(true);
            Debug.Log("Native ad shown, adId:" + result.adId + ", zoneId:" + result.zoneId);
        }, delegate
        {
            Debug.Log("No Ad Available");
        }, delegate (TapsellError error)
        {
            Debug.Log(error.error);
        }, delegate (string zoneId)
        {
            Debug.Log("No Network: " + zoneId);
        });
    }
}
