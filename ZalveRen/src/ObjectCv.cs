/*
 * Shows the Cv object while the pointer is over this collider, but only during experiment step 8,
 * and hides it on exit.
 */
using UnityEngine;

public class ObjectCv : MonoBehaviour
{
    public GameSteps GameSteps;
    public GameObject Cv;
    public void OnMouseOver()
    {
        if (ExperimentStepManager.Instance.CurrentStep != 8)
        {
            return;
        }
        Cv.SetActive(true);
    }
    void OnMouseExit()
    {
        Cv.SetActive(false);
    }
  
}
