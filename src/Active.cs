/*
 * Saves the chosen car index to PlayerPrefs under CarID so other scripts can read it later.
 */
using UnityEngine;
public class Active : MonoBehaviour {
	public void SetCarID(int ID){
		PlayerPrefs.SetInt ("CarID", ID);
	}
}
