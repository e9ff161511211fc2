/*
 * Toggles between two semester buttons: the chosen one gets a translucent light blue tint at alpha
 * 185, the other an opaque light grey.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SemesterButton : MonoBehaviour 
{
    public GameObject FirstSem;
    public GameObject SecondSem;
    public void FirstSemSelected()
    {
        FirstSem.GetComponent<Image>().color = new Color32(153, 217, 234, 185);
        SecondSem.GetComponent<Image>().color = new Color32(233, 233, 233, 255);
    }

    public void SecondSemSelected()
    {
        SecondSem.GetComponent<Image>().color = new Color32(153, 217, 234, 185);
        FirstSem.GetComponent<Image>().color = new Color32(233, 233, 233, 255);
    }
}
