/*
 * Each frame with no network reachability, shows the no-internet message for the current language,
 * indexed by language value minus one, and starts a coroutine that quits after 60 seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class InternetCheck : MonoBehaviour
{
    public ExperimentLanguageManager LanguageManager;
    public List<GameObject> NoInternetMessages = new List<GameObject>();

    void Update()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternetMessages[(int)LanguageManager.CurrentLanguage - 1].SetActive(true);
            StartCoroutine(QuiteApplicationSoon());
        }
    }

    System.Collections.IEnumerator QuiteApplicationSoon()
    {
        yield return new WaitForSeconds(60);

        Application.Quit();
    }
}
