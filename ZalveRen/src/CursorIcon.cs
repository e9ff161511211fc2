/*
 * Sets the cursor to the curs texture while the pointer hovers over or drags this object, but only
 * if callme is true. It restores the default cursor on mouse release or exit, whatever callme is.
 */
using UnityEngine;

public class CursorIcon : MonoBehaviour
{
    public Texture2D curs;
    public Vector2 hotSpot = Vector2.zero;
    public bool callme = true;
    void OnMouseEnter()
    {
        if (callme == true)
        {
            Cursor.SetCursor(curs, hotSpot, CursorMode.Auto);
        }
    }
    void OnMouseDrag()
    {
        if (callme == true)
        {
            Cursor.SetCursor(curs, hotSpot, CursorMode.Auto);
        }
    }
    void OnMouseUp()
    {
        Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
    }
    public void OnMouseExit()
    {
        Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
    }
}
