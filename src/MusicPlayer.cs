/*
 * Plays the Music clips as a looping playlist and keeps volume and pause state in PlayerPrefs
 * across sessions. Elapsed time lives in the MusicLength slider. Update advances it by frame time
 * instead of reading it from the AudioSource. When it reaches the clip length, the next track
 * starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicPlayer : MonoBehaviour
{

    int CurrentMusicId;
    AudioSource audioSource;
    public AudioClip[] Music;
    public Slider MusicLength;
    public Slider VolumeChange;
    bool stop;
    public Animator anim;

    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        StartAudio();

        // 2 marks that AudioVolume has saved a value; otherwise the volume starts at 0.24.
        if (PlayerPrefs.GetInt("isvaluevolume") == 2)
        {
            audioSource.volume = PlayerPrefs.GetFloat("AudioVolume");
            VolumeChange.value = audioSource.volume;
        }
        else
        {
            audioSource.volume = 0.24f;
        }

        // Only StopAudio writes the value 3 and playing again clears it, so a pause carries over
        // to the next session.
        if (PlayerPrefs.GetInt("PauseAudio") == 3)
        {
            audioSource.Pause();
            stop = true;
        }
    }
    void Update()
    {
        if (!stop)
        {
            MusicLength.value += Time.deltaTime;
            if (MusicLength.value >= audioSource.clip.length)
            {
                CurrentMusicId++;
                if (CurrentMusicId >= Music.Length)
                {
                    CurrentMusicId = 0;
                }
                audioSource.Stop();
                MusiclegthTozero();
                StartAudio();
            }
        }
    }

    public void MusiclegthTozero()
    {
        MusicLength.value = 0;
    }

    public void StartAudio(int ChangeMusic = 0)
    {
        // ChangeMusic steps the index with wrap-around: with three clips, index 0 and a step of -1
        // give 2.
        CurrentMusicId += ChangeMusic;
        if (CurrentMusicId >= Music.Length)
        {
            CurrentMusicId = 0;
        }
        else if (CurrentMusicId < 0)
        {
            CurrentMusicId = Music.Length - 1;
        }

        // With no step and a clip already playing, nothing restarts; when paused, isPlaying is
        // false, so the clip is set again, played, and the pause flag cleared.
        if (audioSource.isPlaying && ChangeMusic == 0)
            return;

        if (stop)
        {
            stop = false;
            PlayerPrefs.SetInt("PauseAudio", 0);
        }


        audioSource.clip = Music[CurrentMusicId];
        MusicLength.maxValue = audioSource.clip.length;
        audioSource.Play();
    }

    public void StopAudio()
    {
        audioSource.Pause();
        stop = true;
        PlayerPrefs.SetInt("PauseAudio", 3);
    }
    public void AudioVolume()
    {
        audioSource.volume = VolumeChange.value;

        PlayerPrefs.SetFloat("AudioVolume", audioSource.volume);
        PlayerPrefs.SetInt("isvaluevolume", 2);

    }

    public void OpenClose(bool state)
    {
        if (state)
        {
            anim.SetBool("Open", true);
        }
        else if (!state)
        {
            anim.SetBool("Open", false);
        }



    }

}
