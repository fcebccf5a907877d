/*
 * Lets the player spend 25 coins from the "SSke" balance to repair the car taken from
 * GameplayManager at start. The repair button shows only while that car isn't repaired. When coins
 * are short, a message appears for two seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class CarRepairSystem : MonoBehaviour {
    public RCC_CarControllerV3 Currentcar;
    public GameObject RepiarBtn;
    public GameObject RepairPanel;

    public GameplayManager GPmanager;
    public Text State;
    public Text GoldValue;

    void Start()
    {
        // The reference is copied once here, so a car swapped in GPmanager later is not seen.
        Currentcar = GPmanager.currentcar;
    }
    public void RepairGold()
    {
        if (ObscuredPrefs.GetInt("SSke") >= 25)
        {
            // The check above ensures the balance stays at zero or more after the 25 is
            // subtracted.
            ObscuredPrefs.SetInt("SSke",ObscuredPrefs.GetInt("SSke")- 25);
            Currentcar.repairNow = true;
            RepairPanel.SetActive(false);
            RepiarBtn.SetActive(false);

        }else
        {
            State.enabled = true;
            State.text = "!ﺪﯾﺭﺍﺪﻧ ﯽﻓﺎﮐ ﻪﮑﺳ";
            StartCoroutine(Disable());
        }
    }
    IEnumerator Disable()
    {
        // Each failed attempt starts its own coroutine, so an earlier one may hide a newer message
        // early.
        yield return new WaitForSeconds(2);
        State.enabled = false;
    }
    void FixedUpdate()
    {
        // Runs every physics step, refreshing the button visibility and the shown balance.
        if (!Currentcar.repaired)
        {
            RepiarBtn.SetActive(true);
            GoldValue.text = ObscuredPrefs.GetInt("SSke").ToString();
        }else
        {
            RepiarBtn.SetActive(false);
        }
    }
}
