/*
 * ActiveSol waits 0.5 s in a coroutine, then plays the ColorFade clip on the given object's
 * Animation component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIManager_AtomicEmmision : MonoBehaviour
{
    public void ActiveSol(GameObject obj)
    {
        StartCoroutine(FadeColor(obj));
    }

    IEnumerator FadeColor(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        obj.GetComponent<Animation>().Play("ColorFade");
    }
}
