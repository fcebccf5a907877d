/*
 * Shows either the lock menu or the upgrade menu for the selected car, depending on whether its
 * saved lock flag equals 2.
 */
using UnityEngine;


public class CarsLockSystem : MonoBehaviour {

	public int carid;
    public GameObject upgrade_menu;
    public GameObject lock_menu;

    // Use this for initialization
    void Start () {
        checkCarUnlock();
    }
	
	public void checkCarUnlock()
    {
        carid = PlayerPrefs.GetInt("Carid");

        if (PlayerPrefs.GetInt("lock" + carid) == 2)
        {
            lock_menu.SetActive(false);
            upgrade_menu.SetActive(true);
        }
        else
        {
            lock_menu.SetActive(true);
            upgrade_menu.SetActive(false);
        }
    }

    public void unlockAll()
    {
        // Marks keys lock0 through lock16 as unlocked; the menus only change on the next
        // checkCarUnlock call.
        for (int i = 0; i < 17; i++)
        {
            PlayerPrefs.SetInt("lock" + i, 2);
        }
    }
}
