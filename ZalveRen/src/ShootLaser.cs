using UnityEngine;

public class ShootLaser : MonoBehaviour
{
    LaserBeam beam;

    public Material material;
    // Read by LaserBeam: the ratio the red beam bends by at a Break lens (asin of it is the bend).
    public float N1;

    private void Update()
    {
        material.color = Color.red;
        // LaserBeam builds a new object on each call, so the previous frame's beam is removed by
        // name first.
        Destroy(GameObject.Find("Laser Beam Red"));
        if (GameObject.FindGameObjectWithTag("Break") != null)
        {
            // Puts the first Break object back on layer 0 so the new beam can hit it again.
            GameObject.FindGameObjectWithTag("Break").layer = 0;
        }

        // The red beam leaves along the shooter's right, parallel to the lens axis.
        beam = new LaserBeam(transform.position, transform.right, material, Color.red);

        // The red ray becomes the A line of the intersection, read by ShootLaser2.
        DetectPoint.A1 = beam.RedPoint1;
        DetectPoint.A2 = beam.RedPoint2;
    }

    private void OnDisable()
    {
        Destroy(GameObject.Find("Laser Beam Red"));
    }
}
