using UnityEngine;
using Cinemachine;

public class TrailViewer : MonoBehaviour
{
    public CinemachineDollyCart cart;

    public ShowcaseManager sm;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Every frame, the selected effect is moved to the dolly cart's position, so it follows
        // the track.
        sm.selectedEffect.transform.position = cart.transform.position;
    }
}
