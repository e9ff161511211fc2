/*
 * Builds one laser path as a LineRenderer on a new GameObject and traces it during construction.
 * CastRay and CheckHit call each other recursively, and each segment adds its start point. Mirrors
 * reflect the beam. Objects tagged Break let it pass on after recording a short 2D line for the
 * red or green beam. Any other hit, or a miss, ends the path and writes every collected point to
 * the renderer.
 */
using System.Collections.Generic;
using UnityEngine;

public class LaserBeam
{
    Vector3 pos, dir;
    GameObject laserObj;
    LineRenderer laser;
    List <Vector3> laserIndices = new List<Vector3>();
    [HideInInspector]
    public Vector2 GreenPoint1;
    [HideInInspector]
    public Vector2 GreenPoint2;
    [HideInInspector]
    public Vector2 RedPoint1, RedPoint2;

    public LaserBeam(Vector3 pos, Vector3 dir, Material material, Color LaserColor)
    {
        laser = new LineRenderer();
        laserObj = new GameObject();
        // Only pure green or pure red get a name. ShootLaser2 finds and destroys the green beam by
        // this name every frame.
        if (LaserColor == Color.green)
        {
            laserObj.name = "Laser Beam Green";
        }
        else if (LaserColor == Color.red)
        {
            laserObj.name = "Laser Beam Red";
        }
        this.pos = pos;
        this.dir = dir;

        laser = laserObj.AddComponent(typeof(LineRenderer)) as LineRenderer;
        laser.startWidth = 0.005f;
        laser.endWidth = 0.005f;
        laser.material = material;
        laser.startColor = LaserColor;
        laser.endColor = LaserColor;

        CastRay(pos, dir, laser);
    }

    void CastRay(Vector3 pos, Vector3 dir, LineRenderer laser)
    {
        laserIndices.Add(pos);

        Ray ray = new Ray(pos, dir);
        RaycastHit hit;
        // Rays reach 30 units, and mask 1 tests only layer 0.
        if (Physics.Raycast(ray, out hit, 30, 1))
        {
            CheckHit(hit, dir, laser);
        }
        else
        {
            laserIndices.Add(ray.GetPoint(30));
            UpdateLaser();
        }
    }

    void UpdateLaser()
    {
        // Copies all collected points in order. It runs once, when the path ends.
        int count = 0;
        laser.positionCount = laserIndices.Count;

        foreach (Vector3 idx in laserIndices)
        {
            laser.SetPosition(count, idx);
            count++;
        }
    }

    // Mirrors facing each other would reflect the beam for ever; the path ends after this many points.
    const int MaxPoints = 100;

    void CheckHit(RaycastHit hitInfo, Vector3 direction, LineRenderer laser)
    {
        if (hitInfo.collider.gameObject.tag == "Mirror" && laserIndices.Count < MaxPoints)
        {
            Vector3 pos = hitInfo.point;
            Vector3 dir = Vector3.Reflect(direction, hitInfo.normal);
            CastRay(pos, dir, laser);
        }
        else if (hitInfo.collider.gameObject.tag == "Break")
        {
            Vector3 dir = Vector3.zero;

            if (laser.startColor == Color.red)
            {
                // SignedAngle lies in [-180, 180], so 180 minus it is never negative and
                // Mathf.Sign gives 1, including for zero. The angle is therefore Asin(N1) in
                // radians, which needs N1 in [-1, 1].
                float sin2 = Mathf.Asin(Mathf.Sign(180 - Vector3.SignedAngle(direction.normalized, hitInfo.normal.normalized, Vector3.forward)) * Object.FindObjectOfType<ShootLaser>().N1);
                Vector3 target2 = new Vector3(Mathf.Cos(sin2), Mathf.Sin(sin2)).normalized;
                // The bent direction is the incoming one plus a unit vector at that angle, left
                // unnormalized. RedPoint2 lies one unit from the hit point along it, using x and y
                // only.
                dir = direction + target2;
                RedPoint1 = new Vector2(hitInfo.point.x, hitInfo.point.y);
                RedPoint2 = RedPoint1 + new Vector2(dir.x, dir.y).normalized;
            }
            else if (laser.startColor == Color.green)
            {
                // Green keeps its direction. Its two points give ShootLaser2 the line it copies
                // into DetectPoint.B1 and B2.
                dir = direction;
                GreenPoint1 = new Vector2(hitInfo.point.x, hitInfo.point.y);
                GreenPoint2 = GreenPoint1 + new Vector2(dir.x, dir.y).normalized;
            }

            Vector3 pos = hitInfo.point;
            // Moving the hit object off layer 0 makes the next ray, which starts on its surface,
            // pass through it instead of hitting it again. ShootLaser2 puts it back on layer 0
            // every frame.
            hitInfo.collider.gameObject.layer = LayerMask.NameToLayer("Break");
            CastRay(pos, dir, laser);
        }
        else
        {
            // Any other collider, or a mirror hit past MaxPoints, ends the path at the hit point.
            laserIndices.Add(hitInfo.point);
            UpdateLaser();
        }
    }
}
