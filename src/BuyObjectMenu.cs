/*
 * Gates each car's upgrade menus behind one-time purchases paid from a coin balance. Ownership is
 * kept in PlayerPrefs under an item prefix joined with the current "Carid" value, where 2 means
 * owned, and the balance is kept in ObscuredPrefs under "SSke". idupdate copies that state onto
 * the lock icons. CheckBuyedColorr opens an item's menu if it is owned and shows its lock panel if
 * not. BuyColor deducts the price, records ownership and refreshes the icons and coin display, or,
 * when coins are short, shows an error that Disable hides later. All three read "Carid" again
 * first, so a car switch takes effect on their next call.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using UnityEngine.UI;

public class BuyObjectMenu : MonoBehaviour {
	/// <summary>
	/// Lock panels, one per item, shown when the player picks an item not yet owned for the current
	/// car; CheckBuyedColorr and idupdate both hide all of them before anything else can show one.
	/// </summary>
	public GameObject Colorlockitem;

	public GameObject SuspenLockItem;

	public GameObject RimColorLockItem;

	public GameObject TextureColorLockItem;

	public GameObject SpoilerLockItem;

	public GameObject RimLockItem;

	public GameObject PelakLockItem;

	public GameObject CamberLockItem;

	// Prices
	const int Suspen_Price=120;
	const int Color_Price=100;
	const int RimColor_Price=100;
	const int Spoiler_Price=150;
	const int Rim_Price=250;
	const int ApplyTexture_Price=150;
	const int Pelak_Price=180;
	const int Camber_Price=180;
	// CarID
	public int caridd;
	/// <summary>
	/// Counts Disable runs; a timer hides the error only if its own number is still the latest.
	/// </summary>
	int errorShown;
	// Menu Buttons
	public Button color;
	public Button suspen;
	public Button RimColor;
	public Button TextureColor;
	public Button Spoiler;
	public Button Rim;
	public Button Pelak;
	public Button camber;

	// Locks
	public Image colorlock;
	public Image suspenlock;
	public Image RimColorLock;
	public Image TextureColorLock;
	public Image SpoilerLock;
	public Image RimLock;
	public Image PelakLock;
	public Image camberlock;

	// GameObjects
	public GameObject ColorMenu;
	public GameObject SuspenMenu;
	public GameObject RimColorMenu;
	public GameObject TextureColormenu;
	public GameObject SpoilerMenu;
	public GameObject RimMenu;
	public GameObject PelakMenu;
	public GameObject CamberMenu;
	public GameObject selectcar;
	public GameObject Upmenu;
	public GameObject error;

	/// <summary>
	/// Asked to redraw the balance after each successful purchase, once the new balance has been
	/// written.
	/// </summary>
	public CoinManager coinmanager;

	public AudioSource OnItemPursh;

	/// <summary>
	/// idupdate reads "Carid" again, so the assignment here only matters if idupdate is changed.
	/// </summary>
	private void Start()
	{

		caridd=PlayerPrefs.GetInt("Carid");
		idupdate();
	}
	/// <summary>
	/// For each of the eight items, hides the small lock icon when that item's flag for the current
	/// car is 2 and shows it for any other value, including 0 for a key never written. For example,
	/// with Carid 3 and "RimBuy3" set to 2, RimLock is hidden and the other icons depend on their
	/// own keys.
	/// </summary>
	public void idupdate(){
		caridd=PlayerPrefs.GetInt("Carid");


		if(PlayerPrefs.GetInt("colorBuy"+caridd)==2){
			colorlock.gameObject.SetActive (false);
		}else{

			colorlock.gameObject.SetActive (true);
		}




		// Each panel is closed no matter what the flag holds, so calling idupdate also dismisses
		// any open purchase prompt.
		Colorlockitem.SetActive (false);


		if(PlayerPrefs.GetInt("suspenBuy"+caridd)==2){
			suspenlock.gameObject.SetActive (false);
		}else{

			suspenlock.gameObject.SetActive (true);
		}



		SuspenLockItem.SetActive (false);


		if(PlayerPrefs.GetInt("CamberBuy"+caridd)==2){
			camberlock.gameObject.SetActive (false);
		}else{

			camberlock.gameObject.SetActive (true);
		}



		CamberLockItem.SetActive (false);


		if(PlayerPrefs.GetInt("RimColorBuy"+caridd)==2){
			RimColorLock.gameObject.SetActive (false);
		}else{

			RimColorLock.gameObject.SetActive (true);
		}



		RimColorLockItem.SetActive (false);

		if(PlayerPrefs.GetInt("TextureColorBuy"+caridd)==2){
			TextureColorLock.gameObject.SetActive (false);
		}else{


			TextureColorLock.gameObject.SetActive (true);
		}



		TextureColorLockItem.SetActive (false);


		if(PlayerPrefs.GetInt("SpoilerBuy"+caridd)==2){
			SpoilerLock.gameObject.SetActive (false);
		}else{

			SpoilerLock.gameObject.SetActive (true);
		}



		SpoilerLockItem.SetActive (false);



		if(PlayerPrefs.GetInt("RimBuy"+caridd)==2){
			RimLock.gameObject.SetActive (false);
		}else{

			RimLock.gameObject.SetActive (true);
		}



		RimLockItem.SetActive (false);


		if(PlayerPrefs.GetInt("PelakBuy"+caridd)==2){
			PelakLock.gameObject.SetActive (false);
		}else{

			PelakLock.gameObject.SetActive (true);
		}



		PelakLockItem.SetActive (false);



	}





	/// <summary>
	/// Index mapping: 0 color, 1 suspen, 2 RimColor, 3 TextureColor, 4 Spoiler, 5 Rim, 6 Pelak, 7
	/// camber, the same as BuyColor. Any other index closes every panel and opens nothing.
	/// </summary>
	public void CheckBuyedColorr(int index)
	{


		caridd=PlayerPrefs.GetInt("Carid");


		// Closing every panel first leaves at most the chosen item's panel visible afterwards.
		SuspenLockItem.SetActive (false);

		Colorlockitem.SetActive (false);



		RimColorLockItem.SetActive (false);


		TextureColorLockItem.SetActive (false);


		SpoilerLockItem.SetActive (false);


		RimLockItem.SetActive (false);


		PelakLockItem.SetActive (false);


		CamberLockItem.SetActive (false);


		switch (index)
		{
		case 0 :



			if(PlayerPrefs.GetInt("colorBuy"+caridd)==2){


				// Owned: the item's editing menu opens while selectcar and Upmenu are hidden, so
				// only that editor is on screen.
				Colorlockitem.SetActive (false);
				ColorMenu.SetActive (true);
				selectcar.SetActive (false);
				Upmenu.SetActive(false);



			}else{

				// Not owned: only the lock panel appears, and the menus stay as they were.
				Colorlockitem.SetActive (true);
			}


			break;


		case 1 :
			if(PlayerPrefs.GetInt("suspenBuy"+caridd)==2){


				SuspenLockItem.SetActive (false);
				SuspenMenu.SetActive (true);
				selectcar.SetActive (false);
				Upmenu.SetActive(false);



			}else{

				SuspenLockItem.SetActive (true);
			}



			break;

		case 2 :

			if(PlayerPrefs.GetInt("RimColorBuy"+caridd)==2){


				RimColorLockItem.SetActive (false);
				RimColorMenu.SetActive (true);
				selectcar.SetActive (false);
				Upmenu.SetActive(false);



			}else{

				RimColorLockItem.SetActive (true);
			}





			break;


		case 3 :

			if(PlayerPrefs.GetInt("TextureColorBuy"+caridd)==2){


				TextureColorLockItem.SetActive (false);
				TextureColormenu.SetActive (true);
				selectcar.SetActive (false);
				Upmenu.SetActive(false);



			}else{

				TextureColorLockItem.SetActive (true);
			}



			break;

		case 4 :

			if(PlayerPrefs.GetInt("SpoilerBuy"+caridd)==2){


				SpoilerLockItem.SetActive (false);
				SpoilerMenu.SetActive (true);
				selectcar.SetActive (false);
				Upmenu.SetActive(false);



			}else{

				SpoilerLockItem.SetActive (true);
			}



			break;

		case 5 :
			if(PlayerPrefs.GetInt("RimBuy"+caridd)==2){


				RimLockItem.SetActive (false);
				RimMenu.SetActive (true);
				selectcar.SetActive (false);
				Upmenu.SetActive(false);



			}else{

				RimLockItem.SetActive (true);
			}



			break;


		case 6 :


			if(PlayerPrefs.GetInt("PelakBuy"+caridd)==2){


				PelakLockItem.SetActive (false);
				PelakMenu.SetActive (true);
				selectcar.SetActive (false);
				Upmenu.SetActive(false);



			}else{

				PelakLockItem.SetActive (true);
			}





			break;

		case 7 :
			if(PlayerPrefs.GetInt("CamberBuy"+caridd)==2){


				CamberLockItem.SetActive (false);
				CamberMenu.SetActive (true);
				selectcar.SetActive (false);
				Upmenu.SetActive(false);



			}else{

				CamberLockItem.SetActive (true);
			}

				break;
		}

	}

	/// <summary>
	/// Uses the same index mapping as CheckBuyedColorr, with prices 100, 120, 100, 150, 150, 250,
	/// 180 and 180 in index order. A purchase succeeds when the balance is at least the price: with
	/// 130 coins, index 5 (250) fails, while index 1 (120) leaves 10. Ownership is not checked
	/// first, so buying an owned item charges again.
	/// </summary>
	public void BuyColor(int index)
	{   caridd=PlayerPrefs.GetInt("Carid");
		switch (index)
		{
		case 0 :
			if (Color_Price <= ObscuredPrefs.GetInt ("SSke")) {

				PlayerPrefs.SetInt ("colorBuy"+caridd, 2);
				ObscuredPrefs.SetInt ("SSke", ObscuredPrefs.GetInt ("SSke") - Color_Price);
				Colorlockitem.SetActive (false);

				// Refreshes the icons so this item's lock disappears, then updates the coin
				// display and plays the purchase sound.
				idupdate();
				coinmanager.UpdateCoin();
				OnItemPursh.Play ();

			} else {

				// Shown here, but the idupdate call below closes every panel, this one included,
				// so only the error stays visible.
				Colorlockitem.SetActive (true);

				error.SetActive(true);
				// Each failed attempt starts its own timer; the latest one hides the error.
				StartCoroutine(Disable());
				idupdate();

			}
			break;
		case 1:
			if (Suspen_Price <= ObscuredPrefs.GetInt ("SSke")) {

				PlayerPrefs.SetInt ("suspenBuy"+caridd, 2);
				ObscuredPrefs.SetInt ("SSke", ObscuredPrefs.GetInt ("SSke") - Suspen_Price);
				SuspenLockItem.SetActive (false);

				idupdate();
				coinmanager.UpdateCoin();
				OnItemPursh.Play ();

			} else {
				SuspenLockItem.SetActive (true);

				error.SetActive(true);
				StartCoroutine(Disable());
				idupdate();

			}

			break;

		case 2:

			if (RimColor_Price <= ObscuredPrefs.GetInt ("SSke")) {

				PlayerPrefs.SetInt ("RimColorBuy"+caridd, 2);
				ObscuredPrefs.SetInt ("SSke", ObscuredPrefs.GetInt ("SSke") - RimColor_Price);
				RimColorLockItem.SetActive (false);

				idupdate();
				coinmanager.UpdateCoin();
				OnItemPursh.Play ();

			} else {
				RimColorLockItem.SetActive (true);

				error.SetActive(true);
				StartCoroutine(Disable());
				idupdate();

			}



			break;


		case 3:

			if (ApplyTexture_Price <= ObscuredPrefs.GetInt ("SSke")) {

				PlayerPrefs.SetInt ("TextureColorBuy"+caridd, 2);
				ObscuredPrefs.SetInt ("SSke", ObscuredPrefs.GetInt ("SSke") - ApplyTexture_Price);
				TextureColorLockItem.SetActive (false);

				idupdate();
				coinmanager.UpdateCoin();
				OnItemPursh.Play ();

			} else {
				TextureColorLockItem.SetActive (true);

				error.SetActive(true);
				StartCoroutine(Disable());
				idupdate();

			}


			break;

		case 4:

			if (Spoiler_Price <= ObscuredPrefs.GetInt ("SSke")) {

				PlayerPrefs.SetInt ("SpoilerBuy"+caridd, 2);
				ObscuredPrefs.SetInt ("SSke", ObscuredPrefs.GetInt ("SSke") - Spoiler_Price);
				SpoilerLockItem.SetActive (false);

				idupdate();
				coinmanager.UpdateCoin();
				OnItemPursh.Play ();

			} else {
				SpoilerLockItem.SetActive (true);

				error.SetActive(true);
				StartCoroutine(Disable());
				idupdate();

			}



			break;
		case 5:
			if (Rim_Price <= ObscuredPrefs.GetInt ("SSke")) {

				PlayerPrefs.SetInt ("RimBuy"+caridd, 2);
				ObscuredPrefs.SetInt ("SSke", ObscuredPrefs.GetInt ("SSke") - Rim_Price);
				RimLockItem.SetActive (false);

				idupdate();
				coinmanager.UpdateCoin();
				OnItemPursh.Play ();

			} else {
				RimLockItem.SetActive (true);

				error.SetActive(true);
				StartCoroutine(Disable());
				idupdate();

			}

			break;

		case 6:
			if (Pelak_Price <= ObscuredPrefs.GetInt ("SSke")) {

				PlayerPrefs.SetInt ("PelakBuy"+caridd, 2);
				ObscuredPrefs.SetInt ("SSke", ObscuredPrefs.GetInt ("SSke") - Pelak_Price);
				PelakLockItem.SetActive (false);

				idupdate();
				coinmanager.UpdateCoin();
				OnItemPursh.Play ();

			} else {
				PelakLockItem.SetActive (true);

				error.SetActive(true);
				StartCoroutine(Disable());
				idupdate();

			}

			break;
		case 7:
			if (Camber_Price <= ObscuredPrefs.GetInt ("SSke")) {

				PlayerPrefs.SetInt ("CamberBuy"+caridd, 2);
				ObscuredPrefs.SetInt ("SSke", ObscuredPrefs.GetInt ("SSke") - Camber_Price);
				CamberLockItem.SetActive (false);

				idupdate();
				coinmanager.UpdateCoin();
				OnItemPursh.Play ();

			} else {
				CamberLockItem.SetActive (true);

				error.SetActive(true);
				StartCoroutine(Disable());
				idupdate();

			}

			break;

		}




	}

	/// <summary>
	/// Example: failures at 0 s and 3 s give the timers numbers 1 and 2. At 4.2 s the first sees
	/// errorShown is 2 and exits, and at 7.2 s the second hides the error. WaitForSeconds counts
	/// scaled game time.
	/// </summary>
	IEnumerator Disable(){
		int shown = ++errorShown;
		yield return new WaitForSeconds(4.2f);

		// A later failed purchase shows the error anew, and only its own timer hides it.
		if (shown != errorShown)
			yield break;
		error.SetActive(false);
	}
}
