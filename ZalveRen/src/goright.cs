/*
 * Pans gob along x by panSpeed units per second, one frame's worth per call, so callers invoke
 * moveRight or moveLeft every frame. Each call also clamps z to minZ..maxZ and x to ±panLimit.x;
 * with panLimit.x 10, x stays within -10..10.
 */
using UnityEngine;

public class goright : MonoBehaviour
{
    public float panSpeed = 20f;
    public GameObject gob;
    public Vector2 panLimit;
    public float minZ;
    public float maxZ;

    public void moveRight()
    {
        Vector3 pos = gob.transform.position;
        pos.x += panSpeed * Time.deltaTime;
        pos.z = Mathf.Clamp(pos.z, minZ, maxZ);
        pos.x = Mathf.Clamp(pos.x, -panLimit.x, panLimit.x);

        gob.transform.position = pos;
    }

    public void moveLeft()
    {
        Vector3 pos = gob.transform.position;
        pos.x -= panSpeed * Time.deltaTime;
        pos.z = Mathf.Clamp(pos.z, minZ, maxZ);
        pos.x = Mathf.Clamp(pos.x, -panLimit.x, panLimit.x);

        gob.transform.position = pos;
    }
}
