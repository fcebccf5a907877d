/*
 * Scene and application helpers: loading or restarting levels, pausing through timeScale, opening
 * URLs, quitting, and destroying objects tagged removable that were collected at Start.
 */
using UnityEngine;


public class Load_level : MonoBehaviour {

	public GameObject menu;

	public GameObject[] destroyCars;

	public void LoadLevel(string level){
		Application.LoadLevel (level);
		// Reset timeScale, because a pause sets it to 0 and that value persists across level
		// loads.
		Time.timeScale = 1;
	}

	void Start(){
		HXZ.MakeToast("moded by t.me/samplechannel",77);
		HXZ.MakeToast("moded by t.me/SAMPLECHANNEL",5);
		HXZ.MakeToast("moded by t.me/otherchannel",5);
		// Destroycars only sees objects that exist when Start runs; anything tagged removable
		// later is not in this array.
		destroyCars = GameObject.FindGameObjectsWithTag ("removable");

	}
	public void Destroycars(){
		if (destroyCars != null) {
			foreach (GameObject obj in destroyCars) {
				Destroy (obj.gameObject);
			}
		}
	}

	public void Restart (){
		Application.LoadLevel (Application.loadedLevel);
		Time.timeScale = 1;
	}
	public void Pause_menu (bool state){
		if (state == true) {
			Time.timeScale = 0;
			menu.SetActive (true);
		} else {
			Time.timeScale = 1;
			menu.SetActive (false);
		}
	}
	public void URL_load (string URL){
		Application.OpenURL (URL);
	}
	public void Quit(){
		Application.Quit();
	}
}
