/*
 * Tracks a fuel level from 0 to 100, shown by an Image fill and saved in PlayerPrefs so it carries
 * over between sessions. The Fuel key acts as a state: 2 means running and burning fuel, 3 means
 * empty, and any other value triggers first-time setup from the current fill. FixedUpdate drains
 * fuel while the car moves; when it runs out, the engine is toggled and ADpanel is shown until
 * FullFuel refills the tank.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class FuelSystem : MonoBehaviour {
	public Image fill;
	public float FuelValue;
	public RCC_CarControllerV3 Car;
	public RCC_CarControllerV3 Player;
	public GameObject ADpanel;
	public int ID;
	public void GetCar ()
	{
		Car = UnityEngine.Object.FindObjectOfType<RCC_CarControllerV3>();

	}

	public void OnActiveAdpanel(){
		if (FuelValue <= 0) {
			ADpanel.SetActive (true);
		} else {
			ADpanel.SetActive (false);
		}
	}

	/// <summary>
	/// GetCar must run first because Player is copied from Car, and Startt calls into Player.
	/// </summary>
	private void Start(){
		GetCar ();
		ID = PlayerPrefs.GetInt ("CarID");

		Player = Car;
		Player.canControl = true;

		Startt ();

		if (FuelValue > 0) {
			ADpanel.SetActive (false);
		} else {
			ADpanel.SetActive (true);
		}
	}
	public void Startt(){
		// fillAmount runs from 0 to 1, so a fill of 0.75 gives a FuelValue of 75.
		FuelValue = fill.fillAmount * 100;
		if (PlayerPrefs.GetInt ("Fuel") == 3) {

			ADpanel.SetActive (true);
			FuelValue = 0;
			fill.fillAmount = 0;


		} else if (PlayerPrefs.GetInt ("Fuel") == 2){
			ADpanel.SetActive (false);
			Player.KillOrStartEngine ();
			FuelValue = PlayerPrefs.GetFloat ("Fuelvalue");
			fill.fillAmount = FuelValue/100;		
		}
		else {
			// On first run, set the state to running and store the fuel value taken from the fill.
			PlayerPrefs.SetInt ("Fuel", 2);
			PlayerPrefs.SetFloat ("Fuelvalue", FuelValue);
					}
	}
	public void FullFuel(){
		FuelValue = 100;
		PlayerPrefs.SetFloat ("Fuelvalue", FuelValue);
		fill.fillAmount = FuelValue/100;
		PlayerPrefs.SetInt ("Fuel", 2);
		Player.KillOrStartEngine ();
		ADpanel.SetActive (false);
	}

	private void FixedUpdate(){	

		if (PlayerPrefs.GetInt ("Fuel") == 2) {
			if (Player.speed >= 3) {
				// At 0.4 units per second, a full tank of 100 lasts 250 seconds of driving at
				// speed 3 or more.
				FuelValue -= 0.4f * Time.deltaTime;
				fill.fillAmount = FuelValue/100;
				PlayerPrefs.SetFloat ("Fuelvalue", FuelValue);
				PlayerPrefs.Save ();
			}
			if (FuelValue <= 0) {
				Debug.Log ("-----EndFuel-----");
				// Moving to state 3 stops both the draining and this empty check, so the engine
				// toggle and panel activation happen only once.
				PlayerPrefs.SetInt ("Fuel", 3);
				PlayerPrefs.Save ();
				Player.KillOrStartEngine ();
				ADpanel.SetActive (true);
			}
		}
	}
}
