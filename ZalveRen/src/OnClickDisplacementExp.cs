/*
 * Drags the object with the mouse: while pressed, each frame casts a ray from the main camera onto
 * a plane fixed at the starting pose and moves the object to the hit point within limits; once
 * released, it snaps back to its starting position and rotation.
 */
using UnityEngine;

public class OnClickDisplacementExp : MonoBehaviour
{
    bool pressed = false;
    Plane plane;
    Vector3 mypos;
    Quaternion myRot;
    public Vector2 MovLimitX;
    public float MovLimitYL, MovLimitYM;
    Outline OLM;
    void Start()
    {
        plane = new Plane(transform.forward, transform.position);
        mypos = GetComponent<Transform>().position;
        myRot = GetComponent<Transform>().rotation;
        OLM = GetComponent<Outline>();
    }
    void Update()
    {
        if (pressed)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            float distance;
            if (plane.Raycast(ray, out distance))
            {
                transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                transform.position = ray.GetPoint(distance);
                Vector3 v3 = transform.position;
                // X is clamped symmetrically, so MovLimitX.x = 2 keeps x in -2..2, while y runs
                // from -MovLimitYL up to MovLimitYM.
                v3.x = Mathf.Clamp(v3.x, -MovLimitX.x, MovLimitX.x);
                v3.y = Mathf.Clamp(v3.y, -MovLimitYL, MovLimitYM);
                transform.position = v3;
            }
        }
        else
        {
            transform.position = mypos;
            transform.rotation = myRot;
        }
    }

    public void OnMouseDown()
    {
        pressed = true;
    }
    public void OnMouseUp()
    {
        pressed = false;
    }

}
