/*
 * Locks or unlocks four car buttons together from one saved flag. When AllCar equals 3, each
 * Button component is enabled and its lock overlay hidden; otherwise each button is disabled and
 * its overlay shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarUnlock : MonoBehaviour {
    public Button Xantia;
    public Button Peg405;
    public Button Samand;
    public Button L90;

    public GameObject XantiaL;
    public GameObject Peg405L;
    public GameObject SamandL;
    public GameObject L90L;
    // Use this for initialization
    public void Start()
    {

        if (PlayerPrefs.GetInt("AllCar") == 3)
        {
            Xantia.enabled = true;
            XantiaL.SetActive(false);
            Peg405.enabled = true;
            Peg405L.SetActive(false);
            Samand.enabled = true;
            SamandL.SetActive(false);
            L90.enabled = true;
            L90L.SetActive(false);
        }
        else
        {
            // A missing AllCar key reads as 0, so a fresh install lands here.
            Xantia.enabled = false;
            XantiaL.SetActive(true);
            Peg405.enabled = false;
            Peg405L.SetActive(true);
            Samand.enabled = false;
            SamandL.SetActive(true);
            L90.enabled = false;
            L90L.SetActive(true);
        }
    }
}
