/*
 * Intersects the infinite 2D lines A1–A2 and B1–B2. The static copies let the laser scripts share
 * those lines.
 */
using UnityEngine;

public class DetectPoint
{
    public static Vector2 A1;
    public static Vector2 A2;
    public static Vector2 B1;
    public static Vector2 B2;


    public static Vector2 GetIntersectionPointCoordinates(Vector2 A1, Vector2 A2, Vector2 B1, Vector2 B2, out bool found)
    {
        float tmp = (B2.x - B1.x) * (A2.y - A1.y) - (B2.y - B1.y) * (A2.x - A1.x);

        // tmp is the 2D cross product of the two direction vectors, so it is zero when the lines
        // are parallel or when either pair of points coincides.
        if (tmp == 0)
        {
            // No solution!
            found = false;
            return Vector2.zero;
        }

        // mu places the result along B1→B2 and is not limited to 0..1. For example, A (0,0)-(1,1)
        // and B (0,1)-(1,0) give tmp 2, mu 0.5 and the point (0.5,0.5).
        float mu = ((A1.x - B1.x) * (A2.y - A1.y) - (A1.y - B1.y) * (A2.x - A1.x)) / tmp;

        found = true;

        return new Vector2(
            B1.x + (B2.x - B1.x) * mu,
            B1.y + (B2.y - B1.y) * mu
        );
    }
}
