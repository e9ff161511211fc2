/*
 * Loads a scene by build index in the background and shows a loading screen whose slider follows
 * the load progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelLoaderScript : MonoBehaviour
{
    public GameObject loadingScreen;
    public Slider slider;
    public void LoadLeve1(int sceneIndex)
    {
        StartCoroutine(LoadAsynchronously(sceneIndex));
    }
    IEnumerator LoadAsynchronously(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        loadingScreen.SetActive(true);
        while (!operation.isDone)
        {
            // Unity reports progress only up to 0.9 before activation, so dividing by 0.9 lets the
            // slider reach 1. For example, 0.45 shows as 0.5.
            float progress = Mathf.Clamp01(operation.progress / .9f);
            slider.value = progress;
            yield return null;
        }
    }
}
