/*
 * Each frame, rebuilds the green laser from this object toward lensCenter and intersects its line,
 * through DetectPoint, with the A line stored there. The result goes into IntersectPoint for
 * ShowingPhoto.
 */
using UnityEngine;

public class ShootLaser2 : MonoBehaviour
{
    LaserBeam beam2;

    public Transform lensCenter;
    public Material materialCenter;
    bool found = false;
    public static Vector2 IntersectPoint;
    private void Update()
    {
        materialCenter.color = Color.green;
        Destroy(GameObject.Find("Laser Beam Green"));
        if (GameObject.FindGameObjectWithTag("Break") != null)
        {
            // The previous beam moved the Break object off layer 0. Resetting it here lets this
            // frame's raycast hit it again.
            GameObject.FindGameObjectWithTag("Break").layer = 0;
        }

        Vector3 d2 = (lensCenter.position - transform.gameObject.transform.position);
        beam2 = new LaserBeam(transform.gameObject.transform.position, d2, materialCenter,Color.green);

        DetectPoint.B1 = beam2.GreenPoint1;
        DetectPoint.B2 = beam2.GreenPoint2;  
        
        //to get point of intersection between to line
        DetectPoint.GetIntersectionPointCoordinates(DetectPoint.A1, DetectPoint.A2, DetectPoint.B1, DetectPoint.B2, out found);
        // If the green beam never reaches a Break object, both green points stay zero, tmp becomes
        // 0 and IntersectPoint is zero.
        IntersectPoint = DetectPoint.GetIntersectionPointCoordinates(DetectPoint.A1, DetectPoint.A2, DetectPoint.B1, DetectPoint.B2, out found);
    }

    private void OnDisable()
    {

        Destroy(GameObject.Find("Laser Beam Green"));
    }
}
