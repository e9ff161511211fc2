/*
 * Lets the user drag an object across a fixed plane with the mouse. Start builds a plane through
 * the object's start position, normal to the chosen axis, and records the start pose. While the
 * button is held, Update casts the mouse ray onto that plane, adds Offset and clamps x and y.
 * After release, Update snaps the object back to the recorded pose.
 */
using UnityEngine;

public class MouseTarget2D : MonoBehaviour
{
    public MouseTarget2DAxis Axis = MouseTarget2DAxis.Object_Forward;
    public Vector3 Offset = new Vector3(0, 0, 0);

    private bool pressed;
    private Plane plane;
    private Vector3 mypos;
    private Quaternion myRot;

    public Vector2 MovLimitX;
    public float MovLimitYL;
    public float MovLimitYM;

    /// <summary>
    /// Static and written by every enabled instance each frame, so it holds the state of whichever
    /// instance updated last.
    /// </summary>
    public static bool OnDrag = false;
    Outline OLM;

    void Start()
    {
        Vector3 axis = new Vector3(0, 0, 0);

        switch (Axis)
        {
            case MouseTarget2DAxis.Object_Forward:
                axis = transform.forward;
                break;
            case MouseTarget2DAxis.Object_Right:
                axis = transform.right;
                break;
            case MouseTarget2DAxis.Object_Up:
                axis = transform.up;
                break;
            case MouseTarget2DAxis.World_Forward:
                axis = Vector3.forward;
                break;
            case MouseTarget2DAxis.World_Right:
                axis = Vector3.right;
                break;
            case MouseTarget2DAxis.World_Up:
                axis = Vector3.up;
                break;
            default:
                axis = transform.forward;
                break;
        }

        // The plane is fixed here; moving the object later does not move the plane.
        plane = new Plane(axis, transform.position);
        mypos = GetComponent<Transform>().position;
        myRot = GetComponent<Transform>().rotation;
        OLM = GetComponent<Outline>();
    }

    void Update()
    {
        if (pressed == true)
        {
            Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
            float dist;
            if (plane.Raycast(r, out dist))
            {
                transform.position = r.GetPoint(dist) + Offset;

                Vector3 CurrentEffectPos = transform.position;
                // Example: MovLimitX.x = 2 clamps x to [-2, 2]; the y part of MovLimitX is never
                // used, and y is clamped to [-MovLimitYL, MovLimitYM].
                CurrentEffectPos.x = Mathf.Clamp(CurrentEffectPos.x, -MovLimitX.x, MovLimitX.x);
                CurrentEffectPos.y = Mathf.Clamp(CurrentEffectPos.y, -MovLimitYL, MovLimitYM);

                transform.position = CurrentEffectPos;
            }
            OnDrag = true;
        }
        else
        {
            // Runs every frame while not pressed, so other scripts disable this component to leave
            // an object where it was dropped.
            transform.position = mypos;
            transform.rotation = myRot;
            OnDrag = false;
        }
    }

    void OnMouseDown()
    {
        pressed = true;
    }

    void OnMouseUp()
    {
        pressed = false;
    }

    public bool IsDragged()
    {
        return pressed;
    }
}

public enum MouseTarget2DAxis
{
    Object_Forward,
    Object_Right,
    Object_Up,
    World_Forward,
    World_Right,
    World_Up
}
