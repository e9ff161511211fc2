/*
 * Shows a label while the pointer is over the microscope and, once CanCheck is set, loads the
 * scene at MicroScopeSceneIndex on click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MicroScopeScript_BloodTest : MonoBehaviour
{
    public bool CanCheck;

    public int MicroScopeSceneIndex;

    public GameObject UILable;

    void OnMouseEnter()
    {
        UILable.SetActive(true);
    }

    void OnMouseExit()
    {
        UILable.SetActive(false);
    }

    void OnMouseDown()
    {
        if (CanCheck)
        {
            SceneManager.LoadScene(MicroScopeSceneIndex);
        }
    }
}
