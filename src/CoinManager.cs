/*
 * Shows the "SSke" coin balance in CoinText and adds to it. Start and UpdateCoin reset a negative
 * stored balance to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class CoinManager : MonoBehaviour {
    public Text CoinText;
    void Start () {
        CoinText.text =  ObscuredPrefs.GetInt("SSke").ToString();
        // The text is set before this check, so a negative balance is displayed once before being
        // reset.
        if (ObscuredPrefs.GetInt("SSke") < 0)
        {
            ObscuredPrefs.SetInt("SSke",0);
        }
    }
    public void UpdateCoin()
    {
        CoinText.text = ObscuredPrefs.GetInt("SSke").ToString();
        if (ObscuredPrefs.GetInt("SSke") < 0)
        {
            ObscuredPrefs.SetInt("SSke", 0);
        }
    }
    public void AdCoin(int value)
    {
        // value may be negative and nothing clamps the result here.
        ObscuredPrefs.SetInt("SSke",ObscuredPrefs.GetInt("SSke")+ value);
        CoinText.text = ObscuredPrefs.GetInt("SSke").ToString();
    }
}
