/*
 * Shows the image formed where the beams meet, reading ShootLaser2.IntersectPoint and the
 * DetectPoint lines in LateUpdate, after every Update has computed them. ShowIt chooses between
 * two displays. One is this object's child image, scaled by its height above the intersection. The
 * other is the CandleGhost-tagged object, moved to the intersection and scaled, which is used when
 * that point has negative x. DrawLines draws guide lines to the intersection in the same
 * negative-x case, using the renderers Start creates.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowingPhoto : MonoBehaviour
{
    /// <summary>
    /// Half-width of the x band around the intersection inside which the parent counts as at the
    /// image.
    /// </summary>
    [SerializeField] private float RangePoint;
    [SerializeField] private Material material1;
    [SerializeField] private Material material2;
    [SerializeField] private Color color1;
    [SerializeField] private Color color2;
    [SerializeField] private float Size = 11.5f;
    [SerializeField] private GameObject Object1;

    GameObject laserObj1;
    GameObject laserObj2;
    LineRenderer laser1;
    LineRenderer laser2;

    List<Vector3> laserIndices1 = new List<Vector3>();
    List<Vector3> laserIndices2 = new List<Vector3>();

    void ShowIt()
    {
        // For example, RangePoint 0.5 and an intersection x of 2 match any parent x from 1.5 to
        // 2.5.
        if (transform.parent.position.x <= (ShootLaser2.IntersectPoint.x + RangePoint) && transform.parent.position.x >= (ShootLaser2.IntersectPoint.x - RangePoint))
        {
            // Whether Object1 is active decides which CandleGhost child is hidden or shown.
            if (Object1.activeInHierarchy)
            {
                GameObject.FindGameObjectWithTag("CandleGhost").transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                GameObject.FindGameObjectWithTag("CandleGhost").transform.GetChild(1).gameObject.SetActive(false);
            }
            
            transform.GetChild(0).gameObject.SetActive(true);

            float diff1 = transform.position.y - ShootLaser2.IntersectPoint.y;
           
            // The scale equals the height above the intersection, so 0.8 above gives scale 0.8.
            // Below it the scale turns negative and mirrors the image.
            transform.localScale = new Vector2(1 * diff1, 1 * diff1);
        }
        else
        {
            // Outside the band, a negative intersection x shows the CandleGhost. Zero or positive
            // x hides everything.
            if (ShootLaser2.IntersectPoint.x < 0)
            {
                transform.GetChild(0).gameObject.SetActive(false);

                if (Object1.activeInHierarchy)
                {
                    GameObject.FindGameObjectWithTag("CandleGhost").transform.GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    GameObject.FindGameObjectWithTag("CandleGhost").transform.GetChild(1).gameObject.SetActive(true);
                }


                float diff1 = ShootLaser2.IntersectPoint.y - transform.position.y;

                // The ghost's scale is the intersection's height above this object times Size. For
                // example, 0.2 with Size 11.5 gives 2.3.
                GameObject.FindGameObjectWithTag("CandleGhost").transform.localScale = Vector3.one * diff1 * Size;

                Vector3 t = GameObject.FindGameObjectWithTag("CandleGhost").transform.position;
                // Only x follows the intersection. The ghost keeps its own y and z.
                t.x = ShootLaser2.IntersectPoint.x;

                GameObject.FindGameObjectWithTag("CandleGhost").transform.position = t;
            }
            else
            {
                GameObject.FindGameObjectWithTag("CandleGhost").transform.GetChild(0).gameObject.SetActive(false);
                GameObject.FindGameObjectWithTag("CandleGhost").transform.GetChild(1).gameObject.SetActive(false);
                transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    void Start()
    {
        laser1 = new LineRenderer();
        laserObj1 = new GameObject();
        laserObj1.name = "Laser Beam1";
        laser1 = laserObj1.AddComponent(typeof(LineRenderer)) as LineRenderer;
        laser1.startWidth = 0.005f;
        laser1.endWidth = 0.005f;
        laser1.material = material1;
        // Setting material.color through the renderer changes this renderer's own material
        // instance, not the material1 asset.
        laser1.material.color = color1;

        laser2 = new LineRenderer();
        laserObj2 = new GameObject();
        laserObj2.name = "Laser Beam2";
        laser2 = laserObj2.AddComponent(typeof(LineRenderer)) as LineRenderer;
        laser2.startWidth = 0.005f;
        laser2.endWidth = 0.005f;
        laser2.material = material2;
        laser2.material.color = color2;
    }

    void DrawLines()
    {
        // Uses the same negative-x condition as the ghost. Otherwise positionCount 0 hides both
        // lines.
        if (ShootLaser2.IntersectPoint.x < 0)
        {
            laserIndices1.Clear();
            // Each line runs from the first point of one source line to the intersection, at a
            // fixed z.
            laserIndices1.Add(new Vector3(DetectPoint.A1.x, DetectPoint.A1.y, 1.26285f));
            laserIndices1.Add(new Vector3(ShootLaser2.IntersectPoint.x, ShootLaser2.IntersectPoint.y, 1.26285f));
            int count = 0;
            laser1.positionCount = laserIndices1.Count;

            foreach (Vector3 idx in laserIndices1)
            {
                laser1.SetPosition(count, idx);
                count++;
            }

            laserIndices2.Clear();
            laserIndices2.Add(new Vector3(DetectPoint.B1.x, DetectPoint.B1.y, 1.26285f));
            laserIndices2.Add(new Vector3(ShootLaser2.IntersectPoint.x, ShootLaser2.IntersectPoint.y, 1.26285f));
            int count2 = 0;
            laser2.positionCount = laserIndices2.Count;

            foreach (Vector3 idx2 in laserIndices2)
            {
                laser2.SetPosition(count2, idx2);
                count2++;
            }

        }
        else
        {
            laser1.positionCount = 0;
            laser2.positionCount = 0;
        }

    }

    void LateUpdate()
    {
        ShowIt();

        DrawLines();
    }
}
