/*
 * Shows the loading screen and loads the scene with the given build index in the background,
 * showing its progress on the slider. Activation is held until progress reads 0.9; then the slider
 * is filled and the scene may switch. LoadScreen also sets timeScale back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    public GameObject LoadingScreenObj;
    public Slider slider;
	private AsyncOperation async;
	
	public  void LoadScreen(int LVL)
	{
		StartCoroutine(LoadingScreen(LVL));
		Time.timeScale = 1;
	}
    IEnumerator LoadingScreen(int lvl)
    {
		LoadingScreenObj.SetActive(true);
		async = SceneManager.LoadSceneAsync(lvl);
		async.allowSceneActivation = false;
        while (!async.isDone)
        {
            slider.value = async.progress;
            if (async.progress == 0.9f)
            {
                slider.value = 1;
                async.allowSceneActivation = true;
            }

            yield return null;
        }
    }
}
