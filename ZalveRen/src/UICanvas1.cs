/*
 * DeAct hides the second camera object, then the canvas object.
 */
using UnityEngine;

public class UICanvas1 : MonoBehaviour
{
    public GameObject Cv;
    public GameObject cam2;

    public void DeAct()
    {
        cam2.SetActive(false);
        Cv.SetActive(false);

    }


}
