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
        
        // Exact float comparison: GS turns on only if x lands on this value exactly.
        if(sss == -0.8358f)
        {
            GS.SetActive(true);
        }

       
    }
}
