using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lets clicks through where the sprite is nearly transparent; a false return makes the raycast
/// skip this graphic.
/// </summary>
public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter
{
    protected Image _image;

    public void Start()
    {
        _image = GetComponent<Image>();

        Texture2D tex = _image.sprite.texture;

        bool isInvalid = false;

        if (tex != null)
        {
            try
            {
                // Throws UnityException if the texture is not CPU-readable; GetPixelBilinear below
                // needs a readable texture.
                tex.GetPixels32();
            }
            catch (UnityException e)
            {
                Debug.LogError(e.Message);
                isInvalid = true;
            }
        }
        else
        {
            isInvalid = true;
        }

        if (isInvalid)
        {
            Debug.LogError("This script need an Image with a readbale Texture2D to work.");
        }
    }

    /// <summary>
    /// Given the position of an event, true if valid
    /// </summary>
    /// <param name="sp">The position in screen space</param>
    /// <param name="eventCamera">The camrea atthached to the event system</param>
    /// <returns>True if valif</returns>
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // Convert the local point to normalized cordinates
        Vector2 lp;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_image.rectTransform, sp, eventCamera, out lp);
        Vector2 pivotPoint = _image.rectTransform.pivot;

        // Convert to UV space
        Vector2 localCoordinates = new Vector2(pivotPoint.x + lp.x / _image.rectTransform.rect.width, pivotPoint.y + lp.y / _image.rectTransform.rect.height);

        // The sprite's rect locates it inside an atlas: u 0.75 on a 64-wide sprite at x 100 in a
        // 256-wide texture samples (100 + 48) / 256 ≈ 0.58.
        var p = new Vector2(_image.sprite.rect.x + localCoordinates.x * _image.sprite.rect.width, _image.sprite.rect.y + localCoordinates.y * _image.sprite.rect.height);

        // normalize points
        p.x /= _image.sprite.texture.width;
        p.y /= _image.sprite.texture.height;

        return _image.sprite.texture.GetPixelBilinear(p.x, p.y).a > 0.1f;
    }
}
