/*
 * Level select menu. A level is unlocked when its "Levell" pref equals 2. CheckLevelUnlock shows
 * the lock overlay and disables the button for every other level. Level 0 is unlocked on every
 * Start, and ParkinggManager unlocks the next level after a park.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuLevel : MonoBehaviour
{
    public GameObject[] LevelsLock;

    public int levelId;

    public Button[] LoadLevelButton;

    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("Levell" + 0, 2);
        CheckLevelUnlock();
    }

    public void CheckLevelUnlock()
    {
        levelId = PlayerPrefs.GetInt("LevelID");

        // LoadLevelButton is read with the same index as LevelsLock, so it must be at least as
        // long.
        for (int i = 0; i < LevelsLock.Length; i++)
        {
            if (PlayerPrefs.GetInt("Levell" + i) == 2)
            {
                LevelsLock[i].SetActive(false);
                LoadLevelButton[i].enabled = true;
            }
            else
            {
                LevelsLock[i].SetActive(true);
                LoadLevelButton[i].enabled = false;
            }
        }
    }

    public void LevelSet(int index)
    {
        PlayerPrefs.SetInt("LevelID", index);
    }

    public void TimesLevel(int index)
    {
        PlayerPrefs.SetInt("time" + index, 2);
    }

    public void UnlockLevel(int index)
    {
        PlayerPrefs.SetInt("Levell" + index, 2);
        CheckLevelUnlock();
    }
}
