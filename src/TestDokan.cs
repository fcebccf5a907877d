/*
 * Sells coins through Dokan in-app purchase. Purchase starts the flow, the token of a completed
 * purchase is checked with CheckOrder, and a confirmed order credits its price to CoinManager.
 * Each outcome shows a status message for two seconds through ErrorBox.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DokanSDK;

public class TestDokan : MonoBehaviour
{
    public Text State;
    public CoinManager CMG;
    public AudioSource CoinRiward;

    void Start()
    {
        Dokan.Init();
    }

    public void Purchase()
    {
        Dokan.StartPurchase(new Dokan.PurchaseOnCompleteCallback(OnCompleteCallback),
            new Dokan.PurchaseCancelCallback(PurchaseCancelCallback));
    }

    void OnCompleteCallback(string token, int status)
    {
        StartCoroutine(ErrorBox("!ﺪﺷ ﻡﺎﺠﻧﺍ ﺖﯿﻘﻓﻮﻣ ﺎﺑ ﺪﯾﺮﺧ"));
        Dokan.CheckOrder(token, new Dokan.CheckOrderCallback(CheckOrderCallback),
            new Dokan.CheckOrderErrorCallback(CheckOrderErrorCallback));
    }


    void PurchaseCancelCallback()
    {
        StartCoroutine(ErrorBox("!ﺪﺷ ﻮﻐﻟ ﺪﯾﺮﺧ ﺕﺎﯿﻠﻤﻋ"));
    }

    void CheckOrderErrorCallback()
    {
        StartCoroutine(ErrorBox("!ﺪﯾﺮﺧ ﻡﺎﮕﻨﻫ ﺭﺩ ﺎﻄﺧ"));
    }

    void CheckOrderCallback(OrderInfo orderInfo)
    {
        StartCoroutine(ErrorBox("!ﺪﺷ ﻪﻓﺎﺿﺍ ﻪﮑﺳ " + orderInfo.price + "ﺭﺍﺪﻘﻣ "));
        // The amount credited is the order's price field, not its coin field.
        CMG.AdCoin(orderInfo.price);
    }


    IEnumerator ErrorBox(string txt)
    {
        State.text = txt;
        State.gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        State.gameObject.SetActive(false);
    }
}
