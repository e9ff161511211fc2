using UnityEngine;
using UnityEngine.UI;

public class DPF_PageZoom : MonoBehaviour
{
    public RectTransform rectTransformToZoom; // The RectTransform of the object to zoom
    public float zoomSpeed = 0.1f; // The speed at which to zoom in and out
    public float maxZoom = 2.0f; // The maximum zoom level
    public float minZoom = 0.5f; // The minimum zoom level

    public void ZoomIn()
    {
        // Only x and y change and z is kept. With zoomSpeed 0.1, a scale of 1.0 becomes 1.1, and
        // 1.95 stops at maxZoom 2.0.
        Vector3 newScale = rectTransformToZoom.localScale + new Vector3(zoomSpeed, zoomSpeed, 0);
        newScale.x = Mathf.Clamp(newScale.x, minZoom, maxZoom);
        newScale.y = Mathf.Clamp(newScale.y, minZoom, maxZoom);
        rectTransformToZoom.localScale = newScale;
    }

    public void ZoomOut()
    {
        Vector3 newScale = rectTransformToZoom.localScale - new Vector3(zoomSpeed, zoomSpeed, 0);
        newScale.x = Mathf.Clamp(newScale.x, minZoom, maxZoom);
        newScale.y = Mathf.Clamp(newScale.y, minZoom, maxZoom);
        rectTransformToZoom.localScale = newScale;
    }
}
