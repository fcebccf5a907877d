/*
 * Shows or hides the unlock, suspension and color buttons based on a persisted PlayerPrefs value,
 * and unlockk sets that value and refreshes the buttons.
 */
using UnityEngine;

public class unlocksporti : MonoBehaviour
{
    public GameObject unlockBtn;
    public GameObject suspenBtn;
    public GameObject ColorBtn;
    // Use this for initialization
    void Start()
    {
        Cheack();
    }
    public void Cheack()
    {
        // A missing key reads as 0, so any stored value other than 3 leaves the item locked.
        if (PlayerPrefs.GetInt("sporti") == 3)
        {
            unlockBtn.SetActive(false);
            suspenBtn.SetActive(true);
            ColorBtn.SetActive(true);
        }
        else
        {
            unlockBtn.SetActive(true);
            suspenBtn.SetActive(false);
            ColorBtn.SetActive(false);
        }
    }
    public void unlockk()
    {
        PlayerPrefs.SetInt("sporti", 3);
        Cheack();
    }
}
