/*
 * Handles a successful park. It shows the parking panel, plays the success sound and adds the coin
 * reward to the "SSke" ObscuredPrefs value. It then marks the level as completed and the next one
 * as unlocked, pauses the game and mutes the other audio.
 */
using UnityEngine;

public class ParkinggManager : MonoBehaviour
{
    public GameObject ParkingPanel;
    public GameObject RCCCanvas;
    public LevelManager levelmanager;

    private int levelId;

    // Use this for initialization
    void Start()
    {
        levelId = PlayerPrefs.GetInt("LevelID");
    }

    public void CheckParking()
    {
        levelId = PlayerPrefs.GetInt("LevelID");
        ParkingPanel.SetActive(true);
        levelmanager.SuccsessLvlSound.Play();
        RCCCanvas.SetActive(false);
        print(levelmanager.levelReward[PlayerPrefs.GetInt("LevelID")]);
        // The first completion pays the level's levelReward. Once LevelReloaded is set to 2 below,
        // later completions pay 5.
        if(PlayerPrefs.GetInt("LevelReloaded"+levelId) == 2)
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SSke", CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("SSke") + 5);
        }
        else
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SSke", CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("SSke") + levelmanager.levelReward[PlayerPrefs.GetInt("LevelID")]);
        }
        
        PlayerPrefs.SetInt("LevelReloaded"+ levelId, 2);
        // This unlock is what MenuLevel.CheckLevelUnlock reads.
        PlayerPrefs.SetInt("Levell" + (levelId+1), 2);
        levelmanager.SuccsLevel();
        // A time scale of 0 also makes Time.deltaTime zero, which stops LevelTimer's countdown.
        Time.timeScale = 0f;

        SetAudioMute(true);
    }

    public void SetAudioMute(bool mute)
    {
        AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        for(int i = 0; i< audios.Length; i++)
        {
            // The "Succseslevel" object is skipped so the success sound keeps playing while
            // everything else is muted.
            if (audios[i].name != "Succseslevel")
            {
                audios[i].mute = mute;
            }
        }
    }
}
