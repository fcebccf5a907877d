/*
 * Counts the level's limit from levelsTime down to zero while counting the player's elapsed time
 * up, and shows both as "mm : ss". At zero it shows the fail panel, freezes the player's body and
 * sets LevelManager's failure flags. AddTimes restarts the countdown after a failure.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTimer : MonoBehaviour
{
    public float StartTime;

    public float UserTime;

    public GameObject FaildPanel;

    public bool IsTimer;

    public bool IslastTime;

    public Text TimerText;

    public float[] levelsTime;

    private LevelManager lvlManager;

    public Text yourTime;

    public GameplayManager GPmanager;

    // Use this for initialization
    void Start()
    {
        // Finds the LevelManager on the object tagged "Manager", which AddTimes and the expiry
        // branch both use.
        lvlManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<LevelManager>();

        StartTime = levelsTime[PlayerPrefs.GetInt("LevelID")];
    }

    public void StartTimer()
    {
        IsTimer = true;
    }

    public void AddTimes(float time)
    {
        // The remaining time is replaced, not increased.
        StartTime = time;
        IsTimer = true;

        lvlManager.LevelFaild = false;
        lvlManager.FaildMenu.SetActive(false);
        lvlManager.SetAudioMute(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (IsTimer)
        {
            if (StartTime <= 0)
            {
                FaildPanel.SetActive(true);
                lvlManager.LevelFaild = true;
                lvlManager.TimeEnd = true;
                IsTimer = false;
                TimerText.text = "00 : 00";
                GPmanager.RD.isKinematic = true;
            }
            else
            {
                StartTime -= Time.deltaTime;
                // With 125.4 seconds left this gives 2 minutes and 5 seconds, shown as "02 : 05".
                float Minutes = Mathf.Floor(StartTime / 60);
                float Sec = Mathf.Floor(StartTime - Minutes * 60);


                // UserTime is not reset by AddTimes, so it keeps counting across continues.
                UserTime += Time.deltaTime;
                float UserMinutes = Mathf.Floor(UserTime / 60);
                float UserSec = Mathf.Floor(UserTime - UserMinutes * 60);

                yourTime.text = string.Format("{0:00} : {1:00}", UserMinutes, UserSec);

                TimerText.text = string.Format("{0:00} : {1:00}", Minutes, Sec);
            }
        }
    }
}
