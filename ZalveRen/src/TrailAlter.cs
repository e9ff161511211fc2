using UnityEngine;

public class TrailAlter : MonoBehaviour
{
    public TrailRenderer myTrail;

    public Material myMat;

    [ColorUsage(true, true)]
    public Color trailColor;

    // Start is called before the first frame update
    void Start()
    {
        myTrail = GetComponent<TrailRenderer>();

        // Reading materials gives this renderer its own instances, so the color change affects
        // only this trail.
        myMat = myTrail.materials[0];
        myMat.SetColor("_BaseColor", trailColor);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
