/*
 * Each click toggles the cap between the inspector-set newpos and the position it had at Start,
 * with iamoff true only while it sits at newpos.
 */
using UnityEngine;

public class BeakerCAPTakeOff : MonoBehaviour
{
    public Vector3 newpos;
    Vector3 mypos;
    bool mod = true;
    public bool iamoff;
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
        else
        {
            transform.position = mypos;
            mod = true;
            iamoff = false;
        }
    }
}
