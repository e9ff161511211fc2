/*
 * Loads scenes behind a transition. Each public method starts LoadLevel, which fires the
 * animator's start trigger, waits transT seconds, then loads by build index: 0, or the active
 * scene's index plus one or two.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadlevel : MonoBehaviour
{
    public Animator transition;
    public float transT = 1f;

    public void loadmain()
    {
        StartCoroutine(LoadLevel(0));
    }

    public void LoadNextLevel1()
    {
        StartCoroutine(LoadLevel(SceneManager.GetActiveScene().buildIndex + 1));
    }
    public void LoadNextLevel2()
    {
        StartCoroutine(LoadLevel(SceneManager.GetActiveScene().buildIndex + 2));
    }

    IEnumerator LoadLevel(int levelIndex)
    {
        transition.SetTrigger("start");
        yield return new WaitForSeconds(transT);
        SceneManager.LoadScene(levelIndex);
    }
}
