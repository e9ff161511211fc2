using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DPS_PageNumber : MonoBehaviour
{
    public Mask mask; // Mask object
    public Image[] images; // Array of images to compare with the mask
    public TextMeshProUGUI resultText; // Text object to show the result
    private float[] imageCoverage; // The ratio of the mask that each image is covering

    private void Start()
    {
        // Sized once here to match images, and indexed in step with it every frame.
        imageCoverage = new float[images.Length];
    }

    private void Update()
    {
        RectTransform maskRect = mask.rectTransform;
        Vector3[] maskWorldCorners = new Vector3[4];
        maskRect.GetWorldCorners(maskWorldCorners);
        // GetWorldCorners gives bottom-left at index 0 and top-right at index 2, so this is an
        // axis-aligned world rect and any rotation is ignored.
        Rect maskWorldSpaceRect = new Rect(maskWorldCorners[0].x, maskWorldCorners[0].y, maskWorldCorners[2].x - maskWorldCorners[0].x, maskWorldCorners[2].y - maskWorldCorners[0].y);

        // Loop through each image and calculate its coverage ratio with the mask
        for (int i = 0; i < images.Length; i++)
        {
            RectTransform imageRect = images[i].rectTransform;
            imageCoverage[i] = GetCoverage(maskWorldSpaceRect, imageRect);
        }

        // Find the image that is most covered by the mask and show its index in the resultText object
        int mostCoveredImageIndex = 0;
        // Starting at 0 with a strict > means ties keep the earlier image, and with no overlap at
        // all the page shown is 1.
        float maxCoverage = 0;
        for (int i = 0; i < images.Length; i++)
        {
            if (imageCoverage[i] > maxCoverage)
            {
                mostCoveredImageIndex = i;
                maxCoverage = imageCoverage[i];
            }
        }
        // Shown 1-based, so index 2 displays "3".
        resultText.text = (mostCoveredImageIndex+1).ToString();
    }

    private float GetCoverage(Rect maskRect, RectTransform imageRect)
    {
        Vector3[] imageWorldCorners = new Vector3[4];
        imageRect.GetWorldCorners(imageWorldCorners);
        Rect imageWorldSpaceRect = new Rect(imageWorldCorners[0].x, imageWorldCorners[0].y, imageWorldCorners[2].x - imageWorldCorners[0].x, imageWorldCorners[2].y - imageWorldCorners[0].y);

    
        Rect intersectionRect = RectIntersection(maskRect, imageWorldSpaceRect);

        // Calculate the ratio of the image covered by the mask
        return intersectionRect.width * intersectionRect.height / (imageWorldSpaceRect.width * imageWorldSpaceRect.height);
    }

    private Rect RectIntersection(Rect a, Rect b)
    {
        float x = Mathf.Max(a.xMin, b.xMin);
        float y = Mathf.Max(a.yMin, b.yMin);
        float width = Mathf.Min(a.xMax, b.xMax) - x;
        float height = Mathf.Min(a.yMax, b.yMax) - y;
        // A negative width or height means the rects don't overlap. It is clamped to 0 so that
        // coverage comes out as 0.
        return new Rect(x, y, Mathf.Max(0, width), Mathf.Max(0, height));
    }
}
