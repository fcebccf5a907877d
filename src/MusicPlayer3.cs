/*
 * Plays .mp3 files from a music folder and loads them on demand. The PlayerPrefs key IsLoaded is 2
 * until the first Play. That Play clears the list, starts a load coroutine for each of up to ten
 * files, sets the key to 3 and calls PlayCurrent again after 0.5 s. Next and Back step the index
 * with wrap-around. LateUpdate advances the MusicLength slider by frame time and starts the next
 * clip when one ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Linq;
using System;


public class MusicPlayer3 : MonoBehaviour
{

    public Button Play;
    public Button Next;
    public Button Back;
    public Button Pause;


    public Text NameMusic;

    public GameObject PlayBtn;
    public GameObject PauseBtn;
    public GameObject Loading;
    public AudioSource source;
    public enum SeekDirection
    {
        Forward = 0,
        Backward = 1
    }

    public Slider MusicLength;
    bool stop;
    public Animator anim;

    public List<AudioClip> clips = new List<AudioClip>();

    [HideInInspector]
    [SerializeField]
    private int currentIndex = 0;

    System.IO.FileInfo[] soundFiles;
    List<string> validExtensions = new List<string> { ".mp3" };


    string absolutePath = string.Empty;
	void Start () 
    {
        stop = true;
        // Reset on every start, so the first Play in each session reads the folder again.
        PlayerPrefs.SetInt("IsLoaded",2);
        PlayBtn.SetActive(true);
        PauseBtn.SetActive(false);
        Loading.SetActive(false);

        // A relative path, resolved against the process's working directory; the folder is created
        // if it is missing.
        absolutePath = @"../../../../storage/emulated/0/Music";
        if (!System.IO.Directory.Exists(absolutePath))
        {
            System.IO.Directory.CreateDirectory(absolutePath);
        }


        Pause.onClick.AddListener(() =>
        {
            PauseSound();
            stop = true;
        });
        Play.onClick.AddListener(() =>
        {
			PlayCurrent();
        });
        Next.onClick.AddListener(() =>
        {
            Seek(SeekDirection.Forward);
			PlayCurrent();
			MusicLength.value = 0;
        });

        Back.onClick.AddListener(() =>
        {
            Seek(SeekDirection.Backward);
			PlayCurrent();
			MusicLength.value = 0;
        });


        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
       
        }



	}
    void Seek(SeekDirection d)
    {
        // Before the first load there is nothing to step through, and the index stays 0.
        if (clips.Count == 0)
            return;
        switch (d)
        {
			

            case SeekDirection.Forward:
                // With three clips, forward from 2 goes to 0 and backward from 0 goes to 2.
                currentIndex = (currentIndex + 1) % clips.Count;
                break;

            case SeekDirection.Backward:
                currentIndex--;
                if (currentIndex < 0)
                    currentIndex = clips.Count - 1;
                break;
			
        }
    }
    void PauseSound()
    {
        source.Pause();
        PlayBtn.SetActive(true);
        PauseBtn.SetActive(false);
    }

    public void PlayCurrent()
    {
        if (PlayerPrefs.GetInt("IsLoaded") == 2)
        {
            Loading.SetActive(true);
            stop = true;
            ReloadSounds();
		}
        // On the first call the loads have only just started, so the list is usually still empty
        // here and playback waits for StartSound.
        if (clips.Count == 0)
            return;
        source.clip = clips[currentIndex];
        source.Play();
		NameMusic.text = source.clip.name;
        
        PlayBtn.SetActive(false);
        PauseBtn.SetActive(true);
        stop = false;
	}


    IEnumerator StartSound(float time)
    {
        yield return new WaitForSeconds(time);
        PlayCurrent();
        Loading.SetActive(false);
    
    }



	void LateUpdate () 
    {
        if (!stop)
        {
            // stop turns false only after PlayCurrent has assigned a clip, so source.clip is set
            // whenever this runs.
            MusicLength.maxValue = source.clip.length;
            MusicLength.value +=Time.deltaTime;
            if (MusicLength.value >= source.clip.length)
            {
                Seek(SeekDirection.Forward);
                PlayCurrent();
                MusicLength.value = 0;
                MusicLength.maxValue = source.clip.length;
            }
		}

	}


    void ReloadSounds()
    {
        clips.Clear();
        DirectoryInfo dir = new DirectoryInfo(absolutePath);

            soundFiles = dir.GetFiles().Where(f => IsValidFileType(f.Name)).ToArray();
		
           // i goes up only when a load starts, so only the first ten matching files load; the
           // loop still walks over the rest.
           int i = 1;
            foreach (FileInfo f in soundFiles)
            {
                if (i <= 10)
                {
                    i++;
                    StartCoroutine(LoadFile(f.FullName));
                }
            }
        PlayerPrefs.SetInt("IsLoaded",3);
        StartCoroutine(StartSound(0.5f));
    }

	bool IsValidFileType(string fileName)
	{
		// List.Contains uses ordinal string equality, so only the lower-case ".mp3" extension
		// matches.
		return validExtensions.Contains(Path.GetExtension(fileName));
	}

	IEnumerator LoadFile(string path)
	{ 
			WWW www = new WWW("file://" + path);
           print("loading " + path);
         AudioClip clip =  www.GetAudioClip(false);
			// Yielding the request waits for it to finish before readiness is checked again.
			while (!clip.isReadyToPlay)
				yield return www;

		print("done loading");
		clip.name = Path.GetFileName(path);
	    // Clips are added in the order they finish loading, which need not match the folder order.
	    clips.Add(clip);
            yield break;
	}

    public void OpenClose(bool state)
    {
        anim.SetBool("Open", state);
    }
}
