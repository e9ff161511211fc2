using UnityEngine;

/// <summary>
/// To always be facing the camera
/// </summary>
public class LookAut_Skeleton : MonoBehaviour
{
    /// <summary>
    /// Assign in inspector
    /// </summary>
    [SerializeField] private Transform ObjectCameraPlayer;

    

    // Update is called once per frame
    void Update()
    {
        // Turns only on every fifth frame; between turns it keeps its last facing.
        if(Time.frameCount % 5 == 0) transform.LookAt(ObjectCameraPlayer.position);
    }
}
