/*
 * Turns on the child Outline1 highlight while the pointer is over this object, but only when the
 * main camera is closer than MyDistance to ObjectReference.
 */
using UnityEngine;
public class OutLineManager1 : MonoBehaviour
{
    [SerializeField] private string OutLineTag = "LabObject";
    private Outline1 HightLight;
    public float MyDistance = 2f;

    public GameObject MainCamera;
    public GameObject ObjectReference;
    public float CurrentDistance;

    // Start is called before the first frame update
    void Start()
    {
        HightLight = GetComponentInChildren<Outline1>();
    }

    void OnMouseOver()
    {

        // The distance is recomputed on every hover frame. Moving the camera into range while
        // hovering, for example to 1.5 against 2, turns the highlight on; only exit turns it off.
        CurrentDistance = Vector3.Distance(MainCamera.transform.position, ObjectReference.transform.position);

        if (CurrentDistance < MyDistance)
        {
            HightLight.enabled = true;
        }
        
    }
    void OnMouseExit()
    {
        HightLight.enabled = false;
    }

    
}
