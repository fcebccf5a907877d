/*
 * Toggles a settings menu panel on and off from one UI handler, with state tracking whether the
 * next call opens it.
 */
using UnityEngine;

public class LoadCars : MonoBehaviour
{
    public GameObject settingmenu;
    public bool state = true;
    // Use this for initialization
    void Start()
    {

    }

    public void onchange()
    {
        if (state)
        {
            settingmenu.SetActive(true);
            state = false;
        }
        else
        {
            settingmenu.SetActive(false);
            state = true;
        }
    }
}
