/*
 * animEvent adds one to the shared GameSteps.GameManag counter and fires the Open trigger on
 * steps. One second later it hides gob and gob1 and shows gob2 and gob3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class nevergonna : MonoBehaviour
{
    public GameSteps GS;

    public GameObject gob;
    public GameObject gob1;

    public GameObject gob2;
    public GameObject gob3;

    public Animator steps;

    void animEvent() // событие анимации окна
    {
        GS.GameManag += 1;
        steps.SetTrigger("Open");

        StartCoroutine(Wait());
    }
    IEnumerator Wait() //ожидание для таргета 2 прорыва сквозь окно
    {
        // The wait runs on scaled time, so a zero timeScale holds back the swap.
        yield return new WaitForSeconds(1);
        gob.SetActive(false);
        gob1.SetActive(false);

        gob2.SetActive(true);
        gob3.SetActive(true);
    }  
}
