/*
 * Drives one level from the saved "LevelID" pref. Start chooses the active level object, the
 * station target, the texts, the reward display and whether the timer UI is shown. FixedUpdate
 * then keeps the arrow aimed at that station and refreshes the distance. The failure and continue
 * paths toggle the fail menu, the LevelTimer and the global audio mute. LevelTimer and
 * ParkinggManager read and write this component's public fields, and ParkinggManager calls
 * SuccsLevel when parking completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Start indexes Levels, Station, LevelText and levelReward by the saved LevelID, so each needs
    /// an entry at that index.
    /// </summary>
    public GameObject[] Levels;

    public int[] levelReward;

    public GameObject Arrow;

    public GameObject NextlevelBtn;

    public GameObject CurrentLevelColision;

    private Transform target;

    public GameObject[] Station;

    public Text RewardValue;

    public Text RewardAdsValue;

    public string[] LevelText;
    public Text LvelText;

    public Text LevelValue;

    public Text SuccsesLevelValue;

    public Text FaildLevelValue;

    public Text Colision;

    public GameObject Timermenu;

    public GameObject FaildMenu;

    public GameObject UserEndTimePanel;

    public LevelTimer lvltimer;

    public bool EndColision;

    public bool LevelFaild;

    public bool TimeEnd;

    public int ColisionCount;

    public Text DistanceText;

    public GameplayManager GPManager;

    public AudioSource SuccsessLvlSound;

    public GameObject NativeADD;

    public TapsellNative2 NativeADScript;

    public GameObject RewardAdMenu;

    // Use this for initialization
    void Start()
    {
        RewardAdMenu.SetActive(false);
        SetAudioMute(false);

        // Saved indices of 19 and above are timed. Earlier levels hide the timer UI and disable
        // LevelTimer, so its Update does not run.
        if (PlayerPrefs.GetInt("LevelID") >= 19)
        {
            Timermenu.SetActive(true);
            UserEndTimePanel.SetActive(true);
            lvltimer.enabled = true;
        }
        else
        {
            Timermenu.SetActive(false);
            UserEndTimePanel.SetActive(false);
            lvltimer.enabled = false;
        }
        LvelText.text = LevelText[PlayerPrefs.GetInt("LevelID")];

        FaildLevelValue.text = "!ﺪﯿﺘﺧﺎﺑ ﺍﺭ " + (PlayerPrefs.GetInt("LevelID") + 1) + " ﻪﻠﺣﺮﻣ ";
        // Displayed level numbers are one-based, so LevelID 0 shows "1".
        LevelValue.text=SuccsesLevelValue.text = (PlayerPrefs.GetInt("LevelID") + 1).ToString();

        Arrow = GameObject.FindGameObjectWithTag("Arrow");
        Arrow.GetComponentInChildren<MeshRenderer>().enabled = true;

        target = Station[PlayerPrefs.GetInt("LevelID")].transform;

        Levels[PlayerPrefs.GetInt("LevelID")].SetActive(true);
        // Every level is hidden and then only the current one is shown again, which leaves exactly
        // one level active.
        for (int i = 0; i < Levels.Length; i++)
        {
            Levels[i].SetActive(false);
        }

        Levels[PlayerPrefs.GetInt("LevelID")].SetActive(true);
        // ParkinggManager.CheckParking sets LevelReloaded to 2 after a completion. From then on
        // this level shows a flat reward of 5 and no ad offer.
        if (PlayerPrefs.GetInt("LevelReloaded"+PlayerPrefs.GetInt("LevelID")) == 2)
        {
            RewardValue.text = 5.ToString();
            RewardAdMenu.SetActive(false);
        }
        else
        {
            RewardValue.text = levelReward[PlayerPrefs.GetInt("LevelID")].ToString();
            RewardAdMenu.SetActive(true);
            // The ad reward is a third of the level reward using integer division, so a reward of
            // 10 shows 3.
            RewardAdsValue.text = (levelReward[PlayerPrefs.GetInt("LevelID")]/3).ToString();
        }
    }

    public void SuccsLevel()
    {
        print("LEvel Succ");
        // On the last index the next-level button is hidden before the native ad is loaded.
        if (PlayerPrefs.GetInt("LevelID") == Levels.Length - 1)
        {
            NextlevelBtn.SetActive(false);
            print("Last Level is End");
        }

        NativeADScript.NativeLoad();
    }

    public void LoadLevelGame(int Index)
    {
        // Unlike Start, this only switches which level object is active. The station target, the
        // texts and the rewards stay as they were.
        PlayerPrefs.SetInt("LevelID", Index);
        for (int i = 0; i < Levels.Length; i++)
        {
            Levels[i].SetActive(false);
        }

        Levels[Index].SetActive(true);
    }

    public void NextLevel()
    {
        // Only the incremented index is saved here. The level objects and the target are set from
        // it in Start.
        PlayerPrefs.SetInt("LevelID", PlayerPrefs.GetInt("LevelID") + 1);
    }

    public void CheckFaildMenu()
    {
        // While the fail menu is shown, the timer stops, all audio is muted and the player's body
        // is frozen by making GPManager.RD kinematic.
        if (LevelFaild)
        {
            FaildMenu.SetActive(true);
            lvltimer.IsTimer = false;
            SetAudioMute(true);
            GPManager.RD.isKinematic = true;
        }
    }

    void FixedUpdate()
    {
        Arrow.transform.LookAt(target);
        // World distance is scaled by 0.4 and truncated, so 25.9 units shows 10.
        DistanceText.text = ((int)(Vector3.Distance(Arrow.transform.position, target.transform.position)*0.4f)).ToString();

        Colision.text = "1/" + PlayerPrefs.GetInt("colision").ToString();
    }

    /// <summary>
    /// Continue path after a failure. It stores the given count in the "colision" pref, closes the
    /// fail menu, restores audio and restarts the timer. The Colision component is re-enabled four
    /// seconds later.
    /// </summary>
    public void AdColision(int col)
    {
        ColisionCount = col;

        PlayerPrefs.SetInt("colision", ColisionCount);
        Colision.text = "1/" + PlayerPrefs.GetInt("colision").ToString();
        LevelFaild = false;
        FaildMenu.SetActive(false);
        SetAudioMute(false);
        lvltimer.IsTimer = true;

        StartCoroutine(Activecolision());
    }

    IEnumerator Activecolision()
    {
        yield return new WaitForSeconds(4f);
        CurrentLevelColision.GetComponent<Colision>().enabled = true;
    }

    public void SetAudioMute(bool mute)
    {
        // Mutes or unmutes every active AudioSource, including the success sound.
        // ParkinggManager's version skips that sound.
        AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource audio in audios)
        {
            audio.mute = mute;
        }

    }
}
