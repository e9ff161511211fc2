/*
 * On the table-drop steps 8, 13, 18, 23 and 28, accepts a dragged item whose ItemNname object has
 * this slot's name, if the slot is empty. A match keeps the item here, hides its image and the
 * wrong marker, and sets SlotFilled. A name mismatch shows the wrong marker.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InventorySlot : MonoBehaviour, IDropHandler
{
    public GameObject wrong;
    /// <summary>
    /// After one correct drop, the slot ignores all later drops.
    /// </summary>
    bool once = false;
    public void OnDrop(PointerEventData eventData)
    {
        if (ExperimentStepManager.Instance.CurrentStep != 8 &&
            ExperimentStepManager.Instance.CurrentStep != 13 &&
            ExperimentStepManager.Instance.CurrentStep != 18 &&
            ExperimentStepManager.Instance.CurrentStep != 23 &&
            ExperimentStepManager.Instance.CurrentStep != 28)
            return;
        if (!once)
        {
            DraggableItem d = eventData.pointerDrag.GetComponent<DraggableItem>();
           
            if (transform.childCount == 0 && d.ItemNname.name == name)
            {
                // DraggableItem.OnEndDrag runs after OnDrop and reparents to this value, so the
                // item ends up inside the slot.
                d.parentAfterDrag = transform;
                // Alpha 0 makes the placed item's image invisible.
                d.image.color = new Color32(255, 255, 225, 0);
                wrong.SetActive(false);
                once = true;
                ForcepsScript_AtomicEmission.SlotFilled = true;
            }
            else if (d.ItemNname.name != name)
            {
                wrong.SetActive(true);
            }
        }
    }
}
