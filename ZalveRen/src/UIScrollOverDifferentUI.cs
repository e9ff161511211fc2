using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIScrollOverDifferentUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public ScrollRect scrollRect;
    public List<GameObject> otherUIElements; // List of other UI elements to be affected

    private bool isPointerOverScrollView;

    private void Update()
    {
        // One wheel notch (y = 1) moves the view by 0.1 of its normalized range on each frame the
        // wheel turns.
        if (Input.mouseScrollDelta.y != 0.0f)
        {
            // Check if pointer is over the ScrollRect or any of the other UI elements
            if (isPointerOverScrollView || CanScrollOtherUIElements())
            {
                // Adjust the scroll position
                scrollRect.verticalNormalizedPosition += Input.mouseScrollDelta.y * 0.1f;
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Only this object's own pointer events set this, so it needs a raycast target.
        isPointerOverScrollView = true;
        EventSystem.current.SetSelectedGameObject(gameObject);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isPointerOverScrollView = false;
    }

    private bool CanScrollOtherUIElements()
    {
        // Check if the pointer is over any of the other UI elements
        foreach (GameObject otherUIElement in otherUIElements)
        {
            // Null entries are skipped; with an empty list only hovering the scroll view scrolls.
            if (otherUIElement != null && IsPointerOverGameObject(otherUIElement))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The parameter hides Component.gameObject. Only an exact hit counts, so a hit on a child of
    /// the element does not match.
    /// </summary>
    private bool IsPointerOverGameObject(GameObject gameObject)
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = Input.mousePosition;

        List<RaycastResult> raycastResults = new List<RaycastResult>();
        // Collects every UI hit under the pointer, not just the topmost, so covered elements still
        // match.
        EventSystem.current.RaycastAll(eventData, raycastResults);

        foreach (RaycastResult raycastResult in raycastResults)
        {
            if (raycastResult.gameObject == gameObject)
            {
                return true;
            }
        }
        return false;
    }
}
