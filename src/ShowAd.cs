/*
 * Polls each frame for FuelReward 3, then refills fuel, hides the ad panel and sets the key to 2
 * so one reward refills once.
 */
using UnityEngine;

public class ShowAd : MonoBehaviour {

    public FuelSystem FuellSys;
    public GameObject ADpanell;

	// Update is called once per frame
	void Update () {
		if(PlayerPrefs.GetInt("FuelReward") == 3) 
        {
            FuellSys.FullFuel();
            ADpanell.SetActive(false);
            PlayerPrefs.SetInt("FuelReward", 2);
        }
	}
}
