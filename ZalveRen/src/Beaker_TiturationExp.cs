/*
 * Places the beaker under the burette at experiment step 7 and switches between two close-up
 * cameras from canvas buttons. A collision with the burette position tag advances the shared step,
 * snaps the beaker to BuretteTransform, turns off MouseTarget2D and shows the canvas. After that,
 * IsBack lets only one camera view open until GoBack closes it.
 */
using UnityEngine;

public class Beaker_TiturationExp : MonoBehaviour
{
    public Transform BuretteTransform;
    /// <summary>
    /// Holds this object's MouseTarget2D component, cached in Start so the collision handler can
    /// disable it.
    /// </summary>
    MouseTarget2D MT;
    public GameObject Canvas;

    [Header("Cameras")]
    public GameObject DropCamera;
    public GameObject TitrateCamera;

    [Header("State")]
    public bool IsBack = true;

    public bool Drop;
    public bool Titrate;
    private void Start()
    {
        MT = GetComponent<MouseTarget2D>();
    }
    private void OnCollisionEnter(Collision collision)
    {
        if(collision.collider.CompareTag("BuretteBeakerPosition")&&ExperimentStepManager.Instance.At(7))
        {
            ExperimentStepManager.Instance.CurrentStep++;
            transform.position = BuretteTransform.position;   
            MT.enabled = false;
            Canvas.SetActive(true);
        }
    }

    #region Camera & Canvas Buttons
    /// <summary>
    /// GoDrop raises both Drop and Titrate; GoTitrate leaves them unchanged, and GoBack clears
    /// both.
    /// </summary>
    public void GoDrop()
    {
        if (IsBack)
        {
            DropCamera.SetActive(true);
            TitrateCamera.SetActive(false);
            IsBack = false;
            Drop=true;
            Titrate=true;
        }
    }

    public void GoTitrate()
    {
        if (IsBack)
        {
            TitrateCamera.SetActive(true);
            DropCamera.SetActive(false);
            IsBack = false;
        }
    }

    public void GoBack()
    {
        if (!IsBack)
        {
            DropCamera.SetActive(false);
            TitrateCamera.SetActive(false);
            IsBack = true;

            Drop= false;
            Titrate= false;
        }
    }
    #endregion
    
}
