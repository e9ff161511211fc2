/*
 * Loads a scene by build index in the background while a loading screen's slider shows progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class levelloadMain : MonoBehaviour
{
	public GameObject loadingScreen;
	public Slider slider;

    public void LoadLeve1( int sceneIndex)
	{
		StartCoroutine(LoadAsynchronously(sceneIndex));
	}

    IEnumerator LoadAsynchronously(int sceneIndex)
	{
		AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
		loadingScreen.SetActive(true);

		while (!operation.isDone)
		{
			// Progress reaches only 0.9 before the scene activates, so dividing by 0.9 lets the
			// slider reach 1; for example, 0.45 shows as 0.5.
			float progress = Mathf.Clamp01(operation.progress / .9f);
			slider.value = progress;

			yield return null;
		}
	}
}
