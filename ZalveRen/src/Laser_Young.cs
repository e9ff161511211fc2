using UnityEngine;

public class Laser_Young : MonoBehaviour
{
    private LineRenderer lineRenderer;
    public Transform EndPoint; // The end point where the laser should hit
    public float Offset = 0.01f;

    void Start()
    {
        // Get the LineRenderer component
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.positionCount = 2; // Two points: start and end
        // World space is needed because both positions are read from world transforms every frame.
        lineRenderer.useWorldSpace = true; // Use world space coordinates
    }

    void Update()
    {
        // Update the start and end positions of the line
        lineRenderer.SetPosition(0, transform.position); // Laser source
        // The end point is raised by Offset on y, so the beam ends slightly above EndPoint.
        lineRenderer.SetPosition(1, EndPoint.position + new Vector3(0,Offset,0)); // Hit point
    }
}
