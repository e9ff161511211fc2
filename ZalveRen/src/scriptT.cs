using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class scriptT : MonoBehaviour
{
    public GameSteps GS;
    public Vector3 newpos; //координаты для перемещения объектов

    public GameObject gob4;
    public GameObject gob5;

    public GameObject gob6;
    public GameObject gob7;

    public GameObject gob8;

    public Animator steps1;

    /// <summary>
    /// Unity calls this on click only when the object has a collider.
    /// </summary>
    void OnMouseDown()
    {
        // The return keeps the step-5 branch from also running on this same click after the
        // increment.
        if (GS.GameManag == 4) // перемещение шарика после выигрыша 
        {
            transform.position = newpos;
            GS.GameManag += 1;
            return;
        }

        // Both steps move to the same newpos, so here the position is usually unchanged.
        if (GS.GameManag == 5) // перемещение шарика после зачитывания с картона и включение анимации окна+ожидание для сноса окна с хитбоксом для 3 прорыва сквозь окно
        {
            transform.position = newpos;
            GS.GameManag += 1;

            gob8.SetActive(true);
            steps1.SetTrigger("Open");

            StartCoroutine(Wait());
        }
    }

    /// <summary>
    /// One-second delay before gob4 and gob5 are hidden and gob6 and gob7 shown.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1);
        gob4.SetActive(false);
        gob5.SetActive(false);

        gob6.SetActive(true);
        gob7.SetActive(true);
    }
}
