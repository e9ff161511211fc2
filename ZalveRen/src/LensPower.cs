/*
 * Every frame, maps the distance between Body and Wall onto the render camera's field of view and
 * the square size of its render texture.
 */
using UnityEngine;

public class LensPower : MonoBehaviour
{

    public float MaxDist = 8;
    public Vector2Int MinMaxFov = new Vector2Int(1, 10);
    public Vector2Int MinMaxRes = new Vector2Int(10, 70);
    public Transform Body;
    public Transform Wall;
    public RenderTexture renderTexture;
    public Camera cameraRender;

    void LensEffect()
    {
        float Dist = Vector3.Distance(Body.position, Wall.position);

        // InverseLerp clamps to 0..1. With MaxDist 8, a distance of 5 gives 0.5, which yields fov
        // 5.5 and res 40 from the default ranges.
        float Lerp = Mathf.InverseLerp(2, MaxDist, Dist);
        float fov = Mathf.Lerp(MinMaxFov.x, MinMaxFov.y, Lerp);
        Debug.Log(fov);
        float res = Mathf.Lerp(MinMaxRes.x, MinMaxRes.y, Lerp);

        // At MaxDist or beyond, or at 3.95 or closer, the fov is set to 170.
        if (Dist >= MaxDist)
        {
            fov = 170;
        }
        else if (Dist <= 3.95f)
        {
            fov = 170;
        }

        cameraRender.fieldOfView = fov;
        // The texture is released before resizing, since the size of a created RenderTexture can't
        // change.
        renderTexture.Release();
        renderTexture.width = (int)res;
        renderTexture.height = (int)res;
        renderTexture.Create();

        cameraRender.targetTexture = renderTexture;
    }


    private void Update()
    {
        LensEffect();
    }
}
