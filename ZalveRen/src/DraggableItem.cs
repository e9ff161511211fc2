/*
 * Lets a UI item be dragged with the mouse and returns it on release to whatever transform
 * parentAfterDrag holds by then.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DraggableItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    public Image image;
    public GameObject ItemNname;

    [HideInInspector]public Transform parentAfterDrag;
    public void OnBeginDrag(PointerEventData eventData)
    {
        parentAfterDrag = transform.parent;
        transform.SetParent(transform.root);
        // Moving to the root's last child draws the item above the rest of the UI while dragged.
        transform.SetAsLastSibling();
        // With its raycasts off, the pointer reaches the slot beneath, which can receive OnDrop
        // and change parentAfterDrag.
        image.raycastTarget = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;    
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        transform.SetParent(parentAfterDrag);
        image.raycastTarget = true;
    }
}
