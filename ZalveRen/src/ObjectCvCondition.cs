/*
 * Shows Cv while hovered only when GS.GameManag equals 13; leaving the collider always hides it.
 */
using UnityEngine;

public class ObjectCvCondition : MonoBehaviour
{
    public GameObject Cv;
    public GameSteps GS;

    public void OnMouseOver()
    {
        if (GS.GameManag == 13)
        {
            Cv.SetActive(true);
        }
    }
    void OnMouseExit()
    {
        Cv.SetActive(false);
    }
}
