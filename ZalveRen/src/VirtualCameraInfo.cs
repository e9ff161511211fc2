using UnityEngine;

public class VirtualCameraInfo : MonoBehaviour
{
    public GameObject MainCamera;
    public GameObject GS;
    public float sss;

    // Update is called once per frame
    void Update()
    {
        sss = MainCamera.transform.position.x;
        
        // Approximate float comparison: GS turns on when x lands on this value, give or take rounding.
        if(Mathf.Approximately(sss, -0.8358f))
        {
            GS.SetActive(true);
        }

       
    }
}
