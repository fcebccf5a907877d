/*
 * At scene start, reads saved preferences to switch the fuel component on or off and to show
 * exactly one of five car objects, picked by the saved CarID.
 */
using UnityEngine;
public class Active2 : MonoBehaviour {
	public GameObject pride;
	public GameObject xantia;
	public GameObject Pegu405;
	public GameObject samand;
	public GameObject L90;
	public FuelSystem Fuelll;
	void Start () {

		// A stored Fuelll value of 3 turns the fuel system off; any other value, including the
		// default 0 when the key was never saved, leaves it on.
		if (PlayerPrefs.GetInt ("Fuelll") == 3) {
			Fuelll.enabled = false;
		} else {
			Fuelll.enabled = true;
		}
		// IDs 0 to 4 map to the five cars in field order, so a missing key (read as 0) shows
		// pride; any other ID changes nothing and every car keeps its scene-default state.
		if (PlayerPrefs.GetInt ("CarID") == 0) {
			pride.SetActive (true);
			xantia.SetActive (false);
			Pegu405.SetActive (false);
			samand.SetActive (false);
			L90.SetActive (false);
		}
		else if (PlayerPrefs.GetInt ("CarID") == 1) {
			pride.SetActive (false);
			xantia.SetActive (true);
			Pegu405.SetActive (false);
			samand.SetActive (false);
			L90.SetActive (false);
		}
		else if (PlayerPrefs.GetInt ("CarID") == 2) {
			pride.SetActive (false);
			xantia.SetActive (false);
			Pegu405.SetActive (true);
			samand.SetActive (false);
			L90.SetActive (false);
		}
		else if (PlayerPrefs.GetInt ("CarID") == 3) {
			pride.SetActive (false);
			xantia.SetActive (false);
			Pegu405.SetActive (false);
			samand.SetActive (true);
			L90.SetActive (false);
		}
		else if (PlayerPrefs.GetInt ("CarID") == 4) {
			pride.SetActive (false);
			xantia.SetActive (false);
			Pegu405.SetActive (false);
			samand.SetActive (false);
			L90.SetActive (true);
		}
	}	
}
