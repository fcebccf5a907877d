/*
 * Drives a car-selection menu: the selected index is kept in PlayerPrefs under "Carid", and each
 * showroom car GameObject is shown, offset by pos, only while it is selected. NextCar and PrevCar
 * re-read that index, swap which car is active and moved, then call updateiD so each linked
 * customization component refreshes for the new car. BuyCar compares the price with a coin balance
 * held in ObscuredPrefs under "SSke". On success it writes 2 to the car's "lock" key and deducts
 * the price; on failure it shows ErrorDialog and starts Disable. Other methods open URLs, quit, or
 * act on every RCC_CarControllerV3 in the scene.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;



public class Menumanager : MonoBehaviour {
	

	public GameObject[] Cars;
	public Texture[] CarsLogo;
	public Material CarsLogoMaterial;
	public int CarID;
	public  RCC_CarControllerV3[] CurrentCar;

	public GameObject carsDestroy;
	public GameObject ErrorDialog;
	public carsuspen carsuspen;
	public CarCamber carcamber;
	public CarsLockSystem carlocksystem;
	public TapsellVideo2 tapsell;
	public ChangeMterial materialchange;
	public SpoilerSystem Spoiler;
	public CoinManager coinmanager;
	public BuyObjectMenu buyobjMenu;
	public RimsChange Rimchange;
	public SetPelak setPelak;
	public Vector3 pos;
	public 	int[] CarsPrice;
	int errorShown;

	public Text GoldText;
	public AudioSource OnItemPursh;
	
	public void  Start () {
		CarID = PlayerPrefs.GetInt("Carid");
		// Car 0 is stored as unlocked on every start, using the same value 2 that BuyCar writes.
		PlayerPrefs.SetInt("lock" + 0 , 2);
		Debug.Log("falseeeeeeee");
		GoldText.text = CarsPrice[CarID].ToString ();
		ErrorDialog.SetActive(false);
		Cars [CarID].SetActive (true);
		// The offset pos is added when a car becomes selected and subtracted when it is left, so
		// each car returns to its base position.
		Cars [CarID].transform.position += pos;
		CarLogoUpdate ();
}
	public void  downDestroy () {
		CarID = PlayerPrefs.GetInt("Carid"); 
		DontDestroyOnLoad(carsDestroy);
		Cars[CarID].SetActive(true);
	}
	public void URL_load(string URL)
	{
		Application.OpenURL(URL);
	}
	
	public void Quit()
	{
		Application.Quit ();
	}
	public void OnOffcancontroll(){
		CurrentCar = FindObjectsOfType<RCC_CarControllerV3>();
		for (var a = 0; a < CurrentCar.Length; a++)
		{
			CurrentCar[a].canControl = false;
		}
	}
	public void OnOffEngine(){
		CurrentCar = FindObjectsOfType<RCC_CarControllerV3>();
		for (var a = 0; a < CurrentCar.Length; a++)
		{
			CurrentCar[a].KillOrStartEngine();
		}
	}
	public void NextCar()
	{
		CarID = PlayerPrefs.GetInt("Carid");
		// The bound 22 means Cars, CarsPrice and CarsLogo need at least 23 entries; at index 22,
		// NextCar does nothing.
		if(CarID < 22)
		{
	   		CarID++;
	   		Cars[CarID].SetActive(true);
	   		Cars[CarID - 1].SetActive(false);
	   		PlayerPrefs.SetInt("Carid",CarID);
			
			Cars[CarID - 1].transform.position -= pos;
			Cars[CarID].transform.position += pos;
			updateiD();
		}
	}
	
	public void PrevCar()
	{
		CarID = PlayerPrefs.GetInt("Carid");
		if(CarID > 0)
		{
	   		CarID--;
	   		Cars[CarID].SetActive(true);
	   		Cars[CarID + 1].SetActive(false);
			PlayerPrefs.SetInt("Carid",CarID);

			Cars[CarID + 1].transform.position -= pos;
			Cars[CarID].transform.position += pos;
			updateiD();
		}
	}	
	
	public void BuyCar()
	{
		CarID = PlayerPrefs.GetInt("Carid");
		// Example: with price 500 and balance 700, the car unlocks and the balance becomes 200;
		// with balance 400, the dialog appears instead.
		if(CarsPrice[CarID] <= ObscuredPrefs.GetInt("SSke")){
			PlayerPrefs.SetInt("lock" + CarID,2);
			ObscuredPrefs.SetInt("SSke",ObscuredPrefs.GetInt("SSke") - CarsPrice[CarID]);
			carlocksystem.checkCarUnlock();
			coinmanager.UpdateCoin ();
			OnItemPursh.Play ();
		}else{

			ErrorDialog.SetActive(true);
			StartCoroutine (Disable());
			carlocksystem.checkCarUnlock();

		}
	}
	public void updateiD(){
		carlocksystem.checkCarUnlock();
		carcamber.UpdateCamber();
		carsuspen.UpdateSuspen();
		materialchange.idupdate();
		Spoiler.idupdate();
		Spoiler.ChangeMat ();
		buyobjMenu.idupdate ();
		Rimchange.Rimcheck ();
		GoldText.text = CarsPrice[CarID].ToString ();
		ErrorDialog.SetActive (false);
		setPelak.IdUpdate ();
		CarLogoUpdate ();
	}
	public void CarLogoUpdate()
	{
		CarsLogoMaterial.mainTexture=CarsLogo [CarID];
	}
	IEnumerator Disable(){
		// Each call takes a new number, and only the call holding the newest number hides
		// ErrorDialog after its 4.5 seconds.
		int shown = ++errorShown;
		yield return new WaitForSeconds(4.5f);
				
		// A later failed purchase shows the dialog anew, and only its own timer hides it.
		if (shown != errorShown)
			yield break;
		ErrorDialog.SetActive(true);
		ErrorDialog.SetActive (false);

	}

	public void SendMail()
	{
		sendEmail ("contact@studio.example",string.Empty,string.Empty);
	}
	private void sendEmail(string toEmail, string emailSubject, string emailBody)
	{
		// Empty subject and body escape to empty strings, so the link still carries both query
		// keys.
		emailSubject = Uri.EscapeUriString(emailSubject);
		emailBody = Uri.EscapeUriString(emailBody);
		Application.OpenURL("mailto:" + toEmail + "?subject=" + emailSubject + "&body=" + emailBody);
	}
}
