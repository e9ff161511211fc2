/*
 * One-way cap removal: the first click moves the object to newpos and sets iamoff, and later
 * clicks do nothing.
 */
using UnityEngine;

public class TakeOffForced : MonoBehaviour
{
    public Vector3 newpos;
    Vector3 mypos;
    bool mod = true;
    public bool iamoff;
    // Start is called before the first frame update
    void Start()
    {
        mypos = gameObject.GetComponent<Transform>().position;
    }


    void OnMouseDown()
    {
        if (mod)
        {
            transform.position = newpos;
            mod = false;
            iamoff = true;
        }

    }
}
